/*
 * Callback that receives the installation id of a deleted device.
 */
namespace ElraRa.Infrastructure.Interfaces.Device.Ext
{
    public interface IDeviceSpecificDeletedNotifyExt
    {
        void Notify(int deviceInstallationId);
    }
}
