/*
 * Entity for an activity under CpId and ActvtDevId, with local and UTC start and end times and a
 * duration. It links by id to group, action and signature rows, and holds three string parameters
 * plus file, supervisory and creation fields.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtTbl
{
    public int ActvtId { get; set; }

    public int CpId { get; set; }

    public int ActvtDevId { get; set; }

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
    /// Kept beside the local DateTime and EndTime columns, and nothing here converts between them.
    /// </summary>
    public DateTime? DateTimeUtc { get; set; }

    public DateTime? EndTimeUtc { get; set; }

    public int? isLatestActivity_Comp { get; set; }

    public DateTime? CreatedUtc { get; set; }

    public DateTime? GateCreatedUtc { get; set; }

    public DateTime? GateUpdatedUtc { get; set; }

    public int? FileId { get; set; }

    public bool? isSupervisory { get; set; }
}
