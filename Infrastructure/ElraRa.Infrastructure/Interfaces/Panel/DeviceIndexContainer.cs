/*
 * Holds device activity index items in a list that starts empty.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceIndexContainer : IDeviceIndexContainer
    {
        public List<IDeviceActivityIndexItem> ActivityIndexData { get; set; } = new List<IDeviceActivityIndexItem>();
    }
}
