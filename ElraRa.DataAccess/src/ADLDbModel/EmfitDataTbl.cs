/*
 * Holds one timestamped sample for a panel, with nullable Hr and Rr values and a quality value for
 * each.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents emfit data table
    /// </summary>
    public class EmfitDataTbl
    {
        public int EmfitDataId { get; set; }
        public int CpId { get; set; }
        public Nullable<System.DateTime> TimeDate { get; set; }
        public Nullable<int> Hr { get; set; }
        public Nullable<int> HrQual { get; set; }
        public Nullable<int> Rr { get; set; }
        public Nullable<int> RrQual { get; set; }
    }
}
