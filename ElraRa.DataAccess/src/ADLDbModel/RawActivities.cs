/*
 * Raw activity row for a panel device: local and UTC start and end times, duration, group, action
 * and signal ids, three string parameters, room and file id.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class RawActivities
{
    public int ActvtId { get; set; }

    public int CpId { get; set; }

    public int ActvtDevId { get; set; }

    /// <summary>
    /// The property shares its type's name; C# resolves that, so inside this class DateTime can
    /// mean either one.
    /// </summary>
    public DateTime? DateTime { get; set; }

    public DateTime? EndTime { get; set; }

    public double? Duration { get; set; }

    public int? ActvtGroupId { get; set; }

    public int? ActionId { get; set; }

    public int? ActvtSigId { get; set; }

    public string ActvtParam2 { get; set; }

    public string ActvtParam3 { get; set; }

    public string ActvtParam4 { get; set; }

    public int? iDevRoomId { get; set; }

    /// <summary>
    /// UTC start and end, kept beside the local DateTime and EndTime.
    /// </summary>
    public DateTime? DateTimeUtc { get; set; }

    public DateTime? EndTimeUtc { get; set; }

    public int? FileId { get; set; }

    public DateTime? CreatedUtc { get; set; }

    public DateTime? UpdatedUtc { get; set; }

    /// <summary>
    /// Nullable, so a missing value is distinct from false.
    /// </summary>
    public bool? isSupervisory { get; set; }
}
