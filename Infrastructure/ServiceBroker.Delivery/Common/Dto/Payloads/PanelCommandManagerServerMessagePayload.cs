/*
 * A process job id, a batch id and a list of panel ids that stays null unless set.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PanelCommandManagerServerMessagePayload : ServerMessagePayload, IPanelCommandManagerServerMessagePayload
    {
        public Guid ProcessJobId { get; set; }
        public Guid BatchId { get; set; }
        public List<int> PanelIds { get; set; }
    }
}
