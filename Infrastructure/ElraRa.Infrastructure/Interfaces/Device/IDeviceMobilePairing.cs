/*
 * Contract for a pairing between an installed device and a mobile application. It holds the
 * device's serial number, label and identifier, the client application type and client device
 * identifier, the panel id and the mobile phone number.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IDeviceMobilePairing
    {
        int Id { get; set; }
        int InstalltionDeviceId { get; set; }
        int MobileApplicationId { get; set; }
        string DeviceSerialNumber { get; set; }
        string DeviceLabel { get; set; }
        string DeviceIdentifier { get; set; }
        string ClientApplicationType { get; set; }
        string ClientDeviceIdentifier { get; set; }
        int PanelId { get; set; }
        MobilePhoneNumberDto MobilePhoneNumber { get; set; }
    }
}
