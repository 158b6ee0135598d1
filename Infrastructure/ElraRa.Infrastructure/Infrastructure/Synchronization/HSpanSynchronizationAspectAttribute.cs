namespace ElraRa.Infrastructure.Infrastructure.Synchronization
{
    /// <summary>
    /// The [HSpanSynchronizationAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HSpanSynchronizationAspectAttribute : Attribute
    {
    }
}
