/*
 * A range of panel ids for one process within a push configuration task.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPushConfigurationTaskPanelListBulkGroup
    {
        Guid TaskId { get; set; }
        int StartPanelId { get; set; }
        int EndPanelId { get; set; }
        int ProcessId { get; set; }
    }
}
