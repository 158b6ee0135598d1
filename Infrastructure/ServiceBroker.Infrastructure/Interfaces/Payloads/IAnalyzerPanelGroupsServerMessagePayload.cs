/*
 * Payload naming a panel id range and an activity id range, plus a task id and a process id.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IAnalyzerPanelGroupsServerMessagePayload : IServerMessagePayload
    {
        int StartPanelId { get; set; }

        int EndPanelId { get; set; }

        int StartActivityId { get; set; }

        int EndActivityId { get; set; }

        Guid TaskId { get; set; }

        int ProcessId { get; set; }
    }
}
