/*
 * Two push notification response actions: TimeShift or NotSend.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification
{
    public enum PushNotificationResponseActionEnum
    {
        TimeShift,
        NotSend
    }
}
