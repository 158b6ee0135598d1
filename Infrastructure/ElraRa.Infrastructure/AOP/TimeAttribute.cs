namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [Time] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TimeAttribute : Attribute
    {
    }
}
