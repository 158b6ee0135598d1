/*
 * Entity for a span between optional start and end times under iCpId and iDevId, with type ids, a
 * bActvthigh flag and a Consistence value.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtSegmentTbl
{
    public int iActvtSegmentId { get; set; }

    public int? iCpId { get; set; }

    public int? iDevId { get; set; }

    public int? iActivityTypeId { get; set; }

    public int? StdPtrnGrpTypeId { get; set; }

    public DateTime? StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public bool? bActvthigh { get; set; }

    public double? Consistence { get; set; }
}
