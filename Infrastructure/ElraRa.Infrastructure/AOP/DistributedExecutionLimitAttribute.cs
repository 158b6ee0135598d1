/*
 * Declares an attribute carrying settings for a distributed execution limit: key, limit, timeouts,
 * retry interval and exception types.
 */
namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [DistributedExecutionLimit] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class DistributedExecutionLimitAttribute : Attribute
    {
        public string Key { get; set; }

        public int Limit { get; set; }

        public int LimitTimeout { get; set; }

        public int ExecutionTimeout { get; set; }

        public int ExecutionRetryInterval { get; set; }

        /// <summary>
        /// Exception types given as Type objects, so several can be listed in one usage.
        /// </summary>
        public Type[] WaitTimeoutException { get; set; }
    }
}
