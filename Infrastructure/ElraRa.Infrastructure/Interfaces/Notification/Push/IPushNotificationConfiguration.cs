/*
 * Settings for one push notification channel: name, URL, sound file, application id and server
 * key, alert button text and badge, and a path with a certificate password.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification.Push;

public interface IPushNotificationConfiguration
{
    string Name { get; set; }
    string Url { get; set; }
    string SoundFile { get; set; }
    string ApplicationId { get; set; }
    string ServerKey { get; set; }
    string AlertButtonText { get; set; }
    string AlertBadge { get; set; }
    string Path { get; set; }
    string CertificatePassword { get; set; }
}
