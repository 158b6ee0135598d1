/*
 * Entity keyed by ActvtGroupId whose other columns are all nullable: a type, iCpId, iDvId, a
 * count, base and group start and end times, average span doubles, WkDyId, and group value, error
 * and config numbers.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtGroupTbl
{
    public int ActvtGroupId { get; set; }

    public int? ActvtType { get; set; }

    public int? iCpId { get; set; }

    public int? iDvId { get; set; }

    public int? ActvtNum { get; set; }

    public DateTime? BsStartTime { get; set; }

    public DateTime? BsEndTime { get; set; }

    public double? AvgSpnStartTime { get; set; }

    public double? AvgSpnEndTime { get; set; }

    public DateTime? GrpStartTime { get; set; }

    public DateTime? GrpEndTime { get; set; }

    public int? WkDyId { get; set; }

    public double? igrpVl { get; set; }

    public int? igrpError { get; set; }

    public double? igrpConfig { get; set; }
}
