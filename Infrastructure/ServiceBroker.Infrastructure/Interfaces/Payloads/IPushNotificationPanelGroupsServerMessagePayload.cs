/*
 * Push-notification payload with the same members as the feedback payload: a panel id range, an
 * application id and a push type.
 */
using ElraRa.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPushNotificationPanelGroupsServerMessagePayload : IServerMessagePayload
    {
        int StartPanelId { get; set; }

        int EndPanelId { get; set; }

        string ApplicationId { get; set; }

        PushTypes PushType { get; set; }
    }
}
