/*
 * Decides whether a notification for a device event should be sent, and records that a
 * notification or alert went out. It does this by pairing a device-state store with a validator.
 * IsNeedToSendNotificationFor loads the device's notified state by panel account and device
 * number, then passes it to the validator. IsNeedToSendLastNotification skips the load and uses a
 * state the caller already holds. SetNotificationSent and SetAlertSent ignore null messages,
 * messages without a specific event, and event types the validator does not handle. Otherwise they
 * write through the store, and the notification path first asks the validator for the event's
 * sequence.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.Notifications
{
    public class NotificationEventHandler : INotificationEventHandler
    {
        #region Ctor

        public NotificationEventHandler(
            IDevicesDataManagerAdl panelsDataManagerAdl,
            INotificationEventSendValidator notificationEventSendValidator)
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
            _notificationEventSendValidator = notificationEventSendValidator;
        }

        #endregion

        #region INotificationEventHandler Members

        [Log]
        public NotificationEventSendValidationResult IsNeedToSendNotificationFor(
            string panelAccount,
            int deviceNumber,
            EHCP_EVENT notificationEventType,
            long sequence)
        {
            // The state is read from the store on every call; nothing is cached here.
            IDeviceNotifiedState deviceNotifiedState = _panelsDataManagerAdl.GetDeviceNotifiedState(
                panelAccount,
                deviceNumber);

            return _notificationEventSendValidator.IsNeedToSendNotificationFor(
                deviceNotifiedState,
                notificationEventType,
                sequence);
        }

        [Log]
        public NotificationEventSendValidationResult IsNeedToSendLastNotification(
            IDeviceNotifiedState deviceNotifiedState,
            EHCP_EVENT notificationEventType,
            long sequence)
        {
            // Runs the same validation as the overload above but without the store lookup, so the
            // caller must supply a current state.
            return _notificationEventSendValidator.IsNeedToSendNotificationFor(
                deviceNotifiedState,
                notificationEventType,
                sequence);
        }

        [Log]
        public void SetNotificationSent(IAlertMsg alertMessage,
            EHCP_EVENT eventType)
        {
            // Without a specific event there is no device number to record against, so the call
            // does nothing.
            if (alertMessage == null ||
                alertMessage.SpecificEvent == null)
                return;

            // Event types the validator does not handle are dropped silently, and no record is
            // written for them.
            if (!_notificationEventSendValidator.IsEventHandled(eventType))
                return;

            // The sequence comes from the validator, derived from the specific event and the event
            // type, not read directly from the message.
            long sequence = _notificationEventSendValidator.GetSequence(
                alertMessage.SpecificEvent,
                eventType);

            SetNotificationSent(
                alertMessage.SpecificEvent.deviceNumber,
                alertMessage.PanelId,
                eventType,
                sequence,
                alertMessage.OriginalMessage);
        }

        [Log]
        public void SetAlertSent(IAlertMsg alertMessage,
            EHCP_EVENT eventType)
        {
            if (alertMessage == null ||
                alertMessage.SpecificEvent == null)
                return;

            if (!_notificationEventSendValidator.IsEventHandled(eventType))
                return;

            // Unlike the notification path, no sequence or original message is stored for an
            // alert.
            _panelsDataManagerAdl.SetAlertSent(alertMessage.PanelId,
                alertMessage.SpecificEvent.deviceNumber,
                eventType);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Device number comes before panel id here and in the store's
        /// SetPanelDeviceNotificationSent, the reverse of the store's SetAlertSent.
        /// </summary>
        [Log]
        private void SetNotificationSent(int deviceNumber,
            int panelId,
            EHCP_EVENT notificationEventType,
            long sequence,
            string originalMessage)
        {
            _panelsDataManagerAdl.SetPanelDeviceNotificationSent(
                deviceNumber,
                panelId,
                notificationEventType,
                sequence,
                originalMessage);
        }

        #endregion

        #region Fields

        private readonly IDevicesDataManagerAdl _panelsDataManagerAdl;
        private readonly INotificationEventSendValidator _notificationEventSendValidator;

        #endregion
    }
}
