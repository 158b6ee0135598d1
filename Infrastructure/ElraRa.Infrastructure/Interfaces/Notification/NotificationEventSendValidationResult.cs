/*
 * Outcomes of a send-notification check: Send, AlreadyNotified or IntervalNotPassed.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public enum NotificationEventSendValidationResult
    {
        Send,
        AlreadyNotified,
        IntervalNotPassed
    }
}
