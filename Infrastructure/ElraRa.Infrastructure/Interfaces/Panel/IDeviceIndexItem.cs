/*
 * One device's entry in an activity index: index, device id, device label and activity type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDeviceIndexItem
    {
        int Index { get; set; }
        int DeviceId { get; set; }
        string DeviceLabel { get; set; }
        ActivityType ActivityType { get; set; }
    }
}
