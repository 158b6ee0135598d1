/*
 * Groups a device, its mobile pairing and the panel id in one mutable record.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class DeviceWithRegistrationData : IDeviceWithRegistrationData
    {
        public int PanelId { get; set; }
        public IDeviceAdl Device { get; set; }
        public IDeviceMobilePairing MobilePairing { get; set; }
    }
}
