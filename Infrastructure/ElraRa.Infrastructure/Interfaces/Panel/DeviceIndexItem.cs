/*
 * One device's entry in an activity index: the index, the device id and label, and an activity
 * type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceIndexItem : IDeviceIndexItem
    {
        public int Index { get; set; }
        public int DeviceId { get; set; }
        public string DeviceLabel { get; set; }
        public ActivityType ActivityType { get; set; }
    }
}
