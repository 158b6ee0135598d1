/*
 * Supplies DefaultInterval, a read-only integer setting for notification events.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public interface INotificationEventParameters
    {
        int DefaultInterval { get; }
    }
}
