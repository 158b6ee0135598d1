/*
 * Checks a device's notified state against an event type and sequence, and reports whether an
 * event type is handled; GetSequence pulls from a specific event the long sequence that the check
 * takes.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public interface INotificationEventSendValidator
    {
        NotificationEventSendValidationResult IsNeedToSendNotificationFor(IDeviceNotifiedState deviceNotifiedState, EHCP_EVENT notificationEventType, long sequence);

        bool IsEventHandled(EHCP_EVENT eventType);

        long GetSequence(IEHCP_SPECIFIC_EVENT specificEvent, EHCP_EVENT eventType);
    }
}
