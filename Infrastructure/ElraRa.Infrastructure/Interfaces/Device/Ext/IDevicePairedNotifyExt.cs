/*
 * Callback that receives the panel id and label of a paired device.
 */
namespace ElraRa.Infrastructure.Interfaces.Device.Ext
{
    public interface IDevicePairedNotifyExt
    {
        void Notify(int panelId, string deviceLabel);
    }
}
