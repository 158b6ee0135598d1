/*
 * Describes one device in the day story: its activity type, id and label, and a hardware device
 * type that can be null.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Reports;

public class DayStoryDeviceData : IDayStoryDeviceData
{
    public ActivityType ActivityType { get; set; }
    public int DeviceId { get; set; }
    public string DeviceLabel { get; set; }
    public AdlHardwareDeviceTypeEnum? HardwareDeviceType { get; set; }
}
