/*
 * A panel count, a start and end panel id and a group type; it keeps the Queueable message type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PanelGroupsServerMessagePayload : ServerMessagePayload, IPanelGroupsServerMessagePayload
    {
        public int PanelsCount { get; set; }
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public PanelGroupsPayloadTypesEnum GroupType { get; set; }
    }
}
