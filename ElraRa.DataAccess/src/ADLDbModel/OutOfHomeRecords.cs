/*
 * Entity row for one out-of-home period of a device under a CpTbl row, with local and UTC start
 * and end times, a double Duration and a StatusId; Ended and all UTC times are nullable.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class OutOfHomeRecords
    {
        public long Id { get; set; }
        public int CpId { get; set; }
        public int DeviceId { get; set; }
        public DateTime Started { get; set; }
        public DateTime? Ended { get; set; }
        public double? Duration { get; set; }
        public int StatusId { get; set; }
        public DateTime? StartedUtc { get; set; }
        public DateTime? EndedUtc { get; set; }
        public DateTime? CreatedUtc { get; set; }

        public virtual CpTbl Cp { get; set; }
    }
}
