/*
 * Plain settable form of one channel-and-event-group preference; both ids are 0 until assigned.
 */
namespace ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences
{
    public class NotificationPreference : INotificationPreference
    {
        public int CommunicationChannelId { get; set; }
        public int EventGroupId { get; set; }
    }
}
