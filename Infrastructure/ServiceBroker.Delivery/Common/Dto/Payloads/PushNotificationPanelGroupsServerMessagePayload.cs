/*
 * Holds the same four fields as the feedback payload but implements the panel-groups interface; it
 * keeps the Queueable message type.
 */
using ElraRa.Infrastructure.Entites;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PushNotificationPanelGroupsServerMessagePayload : ServerMessagePayload, IPushNotificationPanelGroupsServerMessagePayload
    {
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public string ApplicationId { get; set; }
        public PushTypes PushType { get; set; }
    }
}
