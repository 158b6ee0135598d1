/*
 * Bed sensor record with start and end times in local and UTC form, device and status ids, server
 * and audit times, and StartFileId and EndFileId.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BedSensorRecords
    {
        /// <summary>
        /// A long rather than int, unlike the other id columns in this model.
        /// </summary>
        public long Id { get; set; }
        public int CpId { get; set; }
        public int ActvtDevId { get; set; }
        public DateTime? Started { get; set; }
        public DateTime? Ended { get; set; }
        /// <summary>
        /// Duration is stored; nothing in this class derives it from Started and Ended.
        /// </summary>
        public double? Duration { get; set; }
        public int DeviceId { get; set; }
        public int StatusId { get; set; }
        public DateTime? ServerReported { get; set; }
        public DateTime? StartedUtc { get; set; }
        public DateTime? EndedUtc { get; set; }
        public DateTime? CreatedUtc { get; set; }
        public DateTime? UpdatedUtc { get; set; }
        public int? StartFileId { get; set; }
        public int? EndFileId { get; set; }
    }
}
