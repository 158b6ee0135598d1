/*
 * Stores one analysis row for iCpId and iDevId, with analysis type and result ids, a group and
 * group type, a time window and a set of day counts, counts and grades, every value nullable
 * except the key.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class StdPtrnTbl
    {
        public int ActvtStdPtrnTblId { get; set; }
        public Nullable<int> iCpId { get; set; }
        public Nullable<int> iDevId { get; set; }
        public Nullable<int> AnalysisTypeId { get; set; }
        public Nullable<int> AnalysisResultId { get; set; }
        public Nullable<int> GrpId { get; set; }
        public Nullable<int> StdPtrnGrpTypeId { get; set; }
        /// <summary>
        /// sTime and eTime are strings, not times; their format is set by whatever writes them.
        /// </summary>
        public string sTime { get; set; }
        public string eTime { get; set; }
        public Nullable<int> iTotalDys { get; set; }
        public Nullable<int> iGrpTotalDys { get; set; }
        public Nullable<int> iCountAtHome { get; set; }
        public Nullable<int> iCount { get; set; }
        public Nullable<int> iConsistence { get; set; }
        public Nullable<int> iReliability { get; set; }
        public Nullable<int> iActvtGrade { get; set; }
        public Nullable<int> iInactvtGrade { get; set; }
        public Nullable<int> iTotalGrade { get; set; }
        public Nullable<int> iVstrCnt { get; set; }
    }
}
