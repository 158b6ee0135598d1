/*
 * The contract for one day-story device: activity type, id, label, and a hardware type that can be
 * null.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Reports;


public interface IDayStoryDeviceData
{
    ActivityType ActivityType { get; set; }
    int DeviceId { get; set; }
    string DeviceLabel { get; set; }
    AdlHardwareDeviceTypeEnum? HardwareDeviceType { get; set; }
}
