/*
 * One device's push registration as passed to SetPushToken: application type, device identifier,
 * push type, token and notification type version.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Interfaces.Notification;


public class PushNotificationDataDto
{
    public string ApplicationType { get; set; }

    public string DeviceIdentifier { get; set; }

    public PushTypes PushType { get; set; }

    public string PushToken { get; set; }

    public string NotificationTypeVersion { get; set; }
}
