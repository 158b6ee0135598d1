/*
 * Decides whether a notification for a panel device event is due, either from the panel account
 * and device number or from a device's notified state, given a sequence number; it also records
 * that a notification or alert was sent for a message and event type.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public interface INotificationEventHandler
    {
        NotificationEventSendValidationResult IsNeedToSendNotificationFor(string panelAccount, int deviceNumber, EHCP_EVENT notificationEventType, long sequence);
        NotificationEventSendValidationResult IsNeedToSendLastNotification(IDeviceNotifiedState deviceNotifiedState, EHCP_EVENT notificationEventType, long sequence);
        void SetNotificationSent(IAlertMsg alertMessage, EHCP_EVENT eventType);
        void SetAlertSent(IAlertMsg alertMessage, EHCP_EVENT eventType);
    }
}
