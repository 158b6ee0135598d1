/*
 * Mutable IDeviceMobilePairing record that ties an installed device, identified by id, serial
 * number, label and identifier, to a mobile application and its client device on one panel,
 * together with the mobile phone number.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class DeviceMobilePairing : IDeviceMobilePairing
    {
        public int Id { get; set; }
        public int InstalltionDeviceId { get; set; }
        public int MobileApplicationId { get; set; }
        public string DeviceSerialNumber { get; set; }
        public string DeviceLabel { get; set; }
        public string DeviceIdentifier { get; set; }
        public string ClientApplicationType { get; set; }
        public string ClientDeviceIdentifier { get; set; }
        public int PanelId { get; set; }
        public MobilePhoneNumberDto MobilePhoneNumber { get; set; }
    }
}
