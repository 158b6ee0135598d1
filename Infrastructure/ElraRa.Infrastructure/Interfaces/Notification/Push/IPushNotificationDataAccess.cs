/*
 * Loads a push notification configuration for the given loader parameters.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification.Push;

public interface IPushNotificationDataAccess
{
    IPushNotificationConfiguration LoadConfiguration(PushNotificationConfigurationLoaderParameters parameters);
}
