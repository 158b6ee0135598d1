namespace ElraRa.Infrastructure
{
    /// <summary>
    /// The [DeviceDataAccessAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class DeviceDataAccessAspectAttribute : Attribute
    {
    }
}
