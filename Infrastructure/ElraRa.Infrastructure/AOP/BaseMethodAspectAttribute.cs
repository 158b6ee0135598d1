namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [BaseMethodAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class BaseMethodAspectAttribute : Attribute
    {
    }
}
