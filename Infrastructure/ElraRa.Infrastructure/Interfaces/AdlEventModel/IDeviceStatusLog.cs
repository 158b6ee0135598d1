/*
 * Contract for one device's status report: a tamper flag, a low-battery value, optional RF,
 * battery and temperature readings, external power status and a current message.
 */
namespace ElraRa.Infrastructure.Interfaces.AdlEventModel
{
    public interface IDeviceStatusLog
    {
        int DeviceId { get; set; }
        int Family { get; set; }
        bool IsTampered { get; set; }
        /// <summary>
        /// Unlike IsTampered, this is an int and not a bool.
        /// </summary>
        int IsBatteryLow { get; set; }
        int? RFLevel { get; set; }
        int? BatteryLevel { get; set; }
        int? BatteryLevelWithoutLoad { get; set; }
        int ExternalPowerStatus { get; set; }
        int? DeviceTemperature { get; set; }
        string CurrentMessageForDevice { get; set; }
    }
}
