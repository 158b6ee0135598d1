/*
 * Holds the data of one panel update task: the control panel's name and id, start time, integer
 * State, table row id, retry count, ByPass flag and configuration set id.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class UpdatePanelTask : IUpdatePanelTask
    {
        public string ControlPanel { get; set; }
        public string ControlPanelID { get; set; }
        public DateTime StartTime { get; set; }
        public int State { get; set; }
        public int UpdatePanelTaskTableID { get; set; }
        public int Retry { get; set; }
        public bool ByPass { get; set; }
        public int ConfigSetID { get; set; }
    }
}
