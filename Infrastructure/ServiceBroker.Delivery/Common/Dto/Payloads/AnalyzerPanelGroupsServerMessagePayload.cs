/*
 * A queued job over a start and end panel id and a start and end activity id, tagged with a task
 * id and a process id. It keeps the base's Queueable type.
 */
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class AnalyzerPanelGroupsServerMessagePayload : ServerMessagePayload, IAnalyzerPanelGroupsServerMessagePayload
    {
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public int StartActivityId { get; set; }
        public int EndActivityId { get; set; }
        public Guid TaskId { get; set; }
        public int ProcessId { get; set; }
    }
}
