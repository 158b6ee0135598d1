namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// The [LogMethod] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogMethodAttribute : Attribute
    {
    }
}
