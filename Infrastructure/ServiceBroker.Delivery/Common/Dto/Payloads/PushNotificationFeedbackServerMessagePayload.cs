/*
 * A start and end panel id, an application id and a push type. With no constructor of its own, it
 * keeps the Queueable message type.
 */
using ElraRa.Infrastructure.Entites;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PushNotificationFeedbackServerMessagePayload : ServerMessagePayload, IPushNotificationFeedbackServerMessagePayload
    {
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public string ApplicationId { get; set; }
        public PushTypes PushType { get; set; }
    }
}
