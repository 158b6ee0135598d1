/*
 * Contract for one notification preference: a communication channel id paired with an event group
 * id.
 */
namespace ElraRa.Infrastructure.Interfaces.Settings.NotificationPreferences
{
    public interface INotificationPreference
    {
        int CommunicationChannelId { get; set; }
        int EventGroupId { get; set; }
    }
}
