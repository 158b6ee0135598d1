using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Device;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDevicesDataManagerAdl
    {
        IDeviceNotifiedState GetDeviceNotifiedState(string panelAccount, int deviceId);
        void SetAlertSent(int panelId, int deviceNumber, EHCP_EVENT notificationEventType);
        void SetPanelDeviceNotificationSent(int deviceNumber, int panelId, EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "", DateTime? updatedTimeUtc = null);
        int GetPanelId(string panelAccount);
        IDeviceWithRegistrationData GetDeviceWithRegistrationData(string serialNumber, AdlHardwareDeviceTypeEnum hardwareDeviceType);
        bool IsPanelSupportEpa(int panelId);
    }
}
