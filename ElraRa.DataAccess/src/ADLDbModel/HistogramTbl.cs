/*
 * Entity row holding a histogram result for the window from dtFrom to dtTo, tied to iCpId,
 * iDevTypeId, iDevRoomId and AnalysisTypeId, with counts and grades; every column but HistogramId
 * is nullable, so readers must handle a missing value in each.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class HistogramTbl
    {
        public int HistogramId { get; set; }
        public DateTime? dtFrom { get; set; }
        public DateTime? dtTo { get; set; }
        public int? iCpId { get; set; }
        public int? iDevTypeId { get; set; }
        public int? iDevRoomId { get; set; }
        public int? AnalysisTypeId { get; set; }
        public short? iIntrvId { get; set; }
        public int? iTotalDys { get; set; }
        public int? iCountAtHome { get; set; }
        public int? iCount { get; set; }
        public int? iConsistence { get; set; }
        public int? iReliability { get; set; }
        public int? iActvtGrade { get; set; }
        public short? iState { get; set; }
    }
}
