/*
 * One bulk group of an activity process: a task GUID, a process id, and start and end bounds for
 * both panel ids and activity ids.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class ActivityProcessPanelListBulkGroup : IActivityProcessPanelListBulkGroup
    {
        public Guid TaskId { get; set; }
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public int StartActivityId { get; set; }
        public int EndActivityId { get; set; }
        public int ProcessId { get; set; }
    }
}
