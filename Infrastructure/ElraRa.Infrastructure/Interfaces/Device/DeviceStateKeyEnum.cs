/*
 * Keys of device state values; Batt is the only member.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public enum DeviceStateKeyEnum
    {
        Batt
    }
}
