/*
 * Declares a marker attribute whose strategy, swallow or handle, is chosen when it is applied.
 */
namespace ElraRa.Infrastructure.Aspects
{
    /// <summary>
    /// The [LogAsyncException] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogAsyncExceptionAttribute : Attribute
    {
        /// <summary>
        /// Get-only, so the strategy must be given as the constructor argument.
        /// </summary>
        public ExceptionHandlingStrategy Strategy { get; }

        public LogAsyncExceptionAttribute(ExceptionHandlingStrategy strategy)
        {
            Strategy = strategy;
        }
    }
}
