/*
 * Snapshot of a panel's latest activity: its date, id, device and room, plus the last front-door
 * date.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelLatestActivityDetails
{
    public int Id { get; set; }

    public int PanelId { get; set; }

    public DateTime? LastActivityDate { get; set; }

    public int? LastActivityId { get; set; }

    public int? LastActivityDevId { get; set; }

    public int? LastDevRoomId { get; set; }

    public DateTime? LastFrontDoorDate { get; set; }

    /// <summary>
    /// Stored as an int, not a bool.
    /// </summary>
    public int IsActivitiesPostDoorDate { get; set; }
}
