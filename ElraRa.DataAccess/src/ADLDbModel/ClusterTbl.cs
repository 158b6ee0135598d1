/*
 * Cluster row for one iCpId and iDevId over a time span, with a count and duration figures, an
 * optional latest-cluster flag and the ActionTbl rows it owns.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ClusterTbl
    {
        public ClusterTbl()
        {
            ActionTbl = new HashSet<ActionTbl>();
        }
        public int ClusterId { get; set; }
        public int iCpId { get; set; }
        public int iDevId { get; set; }
        public int? GroupId { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public double? Duration { get; set; }
        public int? ActvtCount { get; set; }
        /// <summary>
        /// Duration and ActvtAcmltDur are both stored values; nothing in this class derives them
        /// from StartTime and EndTime.
        /// </summary>
        public double? ActvtAcmltDur { get; set; }
        public int? ClusterGroupId { get; set; }
        public int? iDevRoomId { get; set; }
        /// <summary>
        /// A nullable bool, so a row can leave it null as well as true or false.
        /// </summary>
        public bool? isLatestCluster { get; set; }
        public DateTime? CreatedUtc { get; set; }
        public DateTime? UpdatedUtc { get; set; }

        public virtual ICollection<ActionTbl> ActionTbl { get; set; }
    }
}
