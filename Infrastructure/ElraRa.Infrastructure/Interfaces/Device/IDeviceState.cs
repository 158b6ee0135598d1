/*
 * A device's nullable battery status and its last update time.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IDeviceState
    {
        int DeviceId { get; set; }
        int? BatteryStatus { get; set; }
        DateTime UpdatedUtc { get; set; }
    }
}
