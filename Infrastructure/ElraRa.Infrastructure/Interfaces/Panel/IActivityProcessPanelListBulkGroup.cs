/*
 * A contract for a bulk group: task GUID, process id, and start and end panel and activity ids.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IActivityProcessPanelListBulkGroup
    {
        Guid TaskId { get; set; }
        int StartPanelId { get; set; }
        int EndPanelId { get; set; }
        int StartActivityId { get; set; }
        int EndActivityId { get; set; }
        int ProcessId { get; set; }
    }
}
