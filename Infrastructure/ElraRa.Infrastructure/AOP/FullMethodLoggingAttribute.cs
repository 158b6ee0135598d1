namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [FullMethodLogging] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FullMethodLoggingAttribute : Attribute
    {
    }
}
