/*
 * Panel facts reported with a user: the DTMF code, the panel, service provider and SIM numbers,
 * device-sync support, the time zone as a string, and the device type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserPanelDetails
    {
        int DTMFCode { get; set; }
        string PanelSerialNumber { get; set; }
        string ServiceProviderSerialNumber { get; set; }
        string SimNumber { get; set; }
        bool SupportDeviceSync { get; set; }
        string TimeZone { get; set; }
        PanelDeviceTypes DeviceType { get; set; }
    }
}
