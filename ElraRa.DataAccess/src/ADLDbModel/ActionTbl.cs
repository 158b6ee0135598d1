/*
 * Entity keyed by iActionId, holding nullable start, end, duration and count values next to iCpId
 * and iDevId, a latest-action flag with its time, and an iCluster navigation.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActionTbl
{
    public int iActionId { get; set; }

    public int iCpId { get; set; }

    public int iDevId { get; set; }

    public DateTime? StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    /// <summary>
    /// Stored separately from StartTime and EndTime, and nothing here derives one from the others.
    /// </summary>
    public double? Duration { get; set; }

    public int? iNumOfActvt { get; set; }

    public int? iClusterId { get; set; }

    public int? iDevRoomId { get; set; }

    public bool? isLatestAction { get; set; }

    public DateTime? latestActivityTime { get; set; }

    public DateTime? CreatedUtc { get; set; }

    public DateTime? UpdatedUtc { get; set; }

    public virtual ClusterTbl iCluster { get; set; }
}
