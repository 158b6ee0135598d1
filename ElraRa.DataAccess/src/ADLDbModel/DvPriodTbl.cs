/*
 * Holds one per-period row for a panel, scenario, device type and room. Its values are the
 * nullable integers iTotalDys, iCountAtHome, iCount, iConsistence, iReliability, iActvtGrade and
 * iStateId.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "DvPriodTbl" represents all alerts per day of control panel activity
    /// </summary>
    public class DvPriodTbl
    {
        public int iDvPriodId { get; set; }
        public Nullable<int> iCpId { get; set; }
        public Nullable<int> iActvtScenarioId { get; set; }
        public Nullable<int> iDevTypeId { get; set; }
        public Nullable<int> iDevRoomId { get; set; }
        public Nullable<int> iPeriodId { get; set; }
        public Nullable<int> iTotalDys { get; set; }
        public Nullable<int> iCountAtHome { get; set; }
        /// <summary>
        /// iCountAtHome and iCount are separate nullable values, and nothing here relates one to
        /// the other.
        /// </summary>
        public Nullable<int> iCount { get; set; }
        public Nullable<int> iConsistence { get; set; }
        public Nullable<int> iReliability { get; set; }
        public Nullable<int> iActvtGrade { get; set; }
        public Nullable<int> iStateId { get; set; }
    }
}
