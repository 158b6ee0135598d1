/*
 * A plain settable implementation of IPushNotificationConfiguration. LoadConfiguration returns it
 * through the interface type, and every string property starts as null.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification.Push
{
    public class PushNotificationConfiguration : IPushNotificationConfiguration
    {
        public string Name { get; set; }
        public string Url { get; set; }
        public string SoundFile { get; set; }
        public string ApplicationId { get; set; }
        public string ServerKey { get; set; }
        public string AlertButtonText { get; set; }
        public string AlertBadge { get; set; }
        public string Path { get; set; }
        public string CertificatePassword { get; set; }
    }
}
