/*
 * Plain implementation of IPushConfigurationTaskPanelListBulkGroup: task id, panel id range and
 * process id.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PushConfigurationTaskPanelListBulkGroup : IPushConfigurationTaskPanelListBulkGroup
    {
        public Guid TaskId { get; set; }
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public int ProcessId { get; set; }
    }
}
