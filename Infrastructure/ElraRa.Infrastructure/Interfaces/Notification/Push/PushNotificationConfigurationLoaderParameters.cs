/*
 * Lookup keys for LoadConfiguration: a push type, an application id and a module identifier.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Interfaces.Notification.Push;


public class PushNotificationConfigurationLoaderParameters
{
    public PushTypes PushType { get; set; }

    public string ApplicationId { get; set; }

    public string ModuleIdentifier { get; set; }
}
