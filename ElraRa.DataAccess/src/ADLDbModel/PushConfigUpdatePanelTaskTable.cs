/*
 * Push-config update task for a panel, holding start time, state, retry, bypass and config set id,
 * all nullable.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PushConfigUpdatePanelTaskTable
{
    public int UpdatePanelTaskTableID { get; set; }

    /// <summary>
    /// The panel id is a string here, not an int as in other tables.
    /// </summary>
    public string iCpId { get; set; }

    public DateTime? StartTime { get; set; }

    public int? State { get; set; }

    public int? Retry { get; set; }

    public bool? ByPass { get; set; }

    public int? ConfigSetID { get; set; }
}
