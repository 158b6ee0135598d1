/*
 * Holds one row of the archive table as plain properties; every value-type column, ActvtId
 * included, is nullable, so a new instance starts with all fields null.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ActvtTbl_archive
    {
        public int? ActvtId { get; set; }
        public int? CpId { get; set; }
        public int? ActvtDevId { get; set; }
        /// <summary>
        /// Duration is a separate stored column; nothing here computes it from DateTime and
        /// EndTime, so the three values can disagree.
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
    }
}
