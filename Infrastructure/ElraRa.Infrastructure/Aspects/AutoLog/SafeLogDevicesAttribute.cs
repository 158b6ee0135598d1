namespace ElraRa.Infrastructure.Aspects.AutoLog
{
    /// <summary>
    /// The [SafeLogDevices] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SafeLogDevicesAttribute : Attribute
    {
    }
}
