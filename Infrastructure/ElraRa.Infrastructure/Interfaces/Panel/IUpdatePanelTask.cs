/*
 * A task to update a panel: panel strings, start time, integer state, task table row id, retry
 * count, bypass flag and config set id.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IUpdatePanelTask
    {
        string ControlPanel { get; set; }
        string ControlPanelID { get; set; }
        DateTime StartTime { get; set; }
        int State { get; set; }
        int UpdatePanelTaskTableID { get; set; }
        int Retry { get; set; }
        bool ByPass { get; set; }
        int ConfigSetID { get; set; }
    }
}
