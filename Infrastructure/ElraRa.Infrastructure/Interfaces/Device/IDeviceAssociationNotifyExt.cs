/*
 * Callback that receives a device whose associations changed, together with an account identifier.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IDeviceAssociationNotifyExt
    {
        void OnDeviceAssociationUpdated(IDeviceAdl device, string accountIdentifier);
    }
}
