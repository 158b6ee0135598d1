/*
 * Contract that groups a device, its mobile pairing and the panel id.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IDeviceWithRegistrationData
    {
        int PanelId { get; set; }
        IDeviceAdl Device { get; set; }
        IDeviceMobilePairing MobilePairing { get; set; }
    }
}
