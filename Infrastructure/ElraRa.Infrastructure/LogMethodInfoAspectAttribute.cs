namespace ElraRa.Infrastructure
{
    /// <summary>
    /// The [LogMethodInfoAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogMethodInfoAspectAttribute : Attribute
    {
    }
}
