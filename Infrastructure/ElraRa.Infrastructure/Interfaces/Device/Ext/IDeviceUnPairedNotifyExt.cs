/*
 * Callback that receives the panel id and label of an unpaired device.
 */
namespace ElraRa.Infrastructure.Interfaces.Device.Ext
{
    public interface IDeviceUnPairedNotifyExt
    {
        void Notify(int panelId, string deviceLabel);
    }
}
