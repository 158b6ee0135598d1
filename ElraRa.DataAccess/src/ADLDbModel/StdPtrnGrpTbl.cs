/*
 * Holds nullable StdPtrnGrpId, StdPtrnGrpTypeId and ActvtStdPtrnTblId values, the last named like
 * the key of StdPtrnTbl.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class StdPtrnGrpTbl
    {
        public int StdPtrnGrpIndex { get; set; }
        public Nullable<int> StdPtrnGrpId { get; set; }
        public Nullable<int> StdPtrnGrpTypeId { get; set; }
        public Nullable<int> ActvtStdPtrnTblId { get; set; }
    }
}
