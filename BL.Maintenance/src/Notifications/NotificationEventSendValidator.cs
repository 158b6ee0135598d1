using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.Notifications
{
    /// <summary>
    /// Lets a device event's notification go out once per occurrence and not more often than the default interval (minutes).
    /// </summary>
    public class NotificationEventSendValidator : INotificationEventSendValidator
    {
        private static readonly HashSet<EHCP_EVENT> HandledEvents = new() { EHCP_EVENT.BATTERY_TROUBLE, EHCP_EVENT.BATTERY_RESTORE };
        private readonly INotificationEventParameters _notificationEventParameters;

        public NotificationEventSendValidator(INotificationEventParameters notificationEventParameters)
        {
            _notificationEventParameters = notificationEventParameters;
        }

        public NotificationEventSendValidationResult IsNeedToSendNotificationFor(IDeviceNotifiedState deviceNotifiedState, EHCP_EVENT notificationEventType, long sequence)
        {
            if (deviceNotifiedState?.NotifiedStateEvents == null || !deviceNotifiedState.NotifiedStateEvents.TryGetValue(notificationEventType, out var notified))
            {
                return NotificationEventSendValidationResult.Send;
            }

            if (notified.Sequence >= sequence)
            {
                return NotificationEventSendValidationResult.AlreadyNotified;
            }

            return notified.UpdatedUtc.AddMinutes(_notificationEventParameters.DefaultInterval) > DateTime.UtcNow
                ? NotificationEventSendValidationResult.IntervalNotPassed
                : NotificationEventSendValidationResult.Send;
        }

        public bool IsEventHandled(EHCP_EVENT eventType)
        {
            return HandledEvents.Contains(eventType);
        }

        /// <summary>
        /// A recorded notification's sequence is the time it is recorded (UTC ticks), so a later one has a higher sequence.
        /// </summary>
        public long GetSequence(IEHCP_SPECIFIC_EVENT specificEvent, EHCP_EVENT eventType)
        {
            return DateTime.UtcNow.Ticks;
        }
    }
}
