namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// The [Monitor] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MonitorAttribute : Attribute
    {
    }
}
