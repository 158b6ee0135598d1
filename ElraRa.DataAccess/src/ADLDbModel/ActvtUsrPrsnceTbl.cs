/*
 * Holds one presence row as plain properties; ActvtUsrPrsnceId is the only non-nullable column,
 * and all the others start null.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ActvtUsrPrsnceTbl
    {
        public int ActvtUsrPrsnceId { get; set; }
        public int? CpId { get; set; }
        public DateTime? PrsnceTimeDate { get; set; }
        public DateTime? EndTimeDate { get; set; }
        /// <summary>
        /// The b-prefixed values are int?, not bool, so any integer or null can be stored; this
        /// class sets no range.
        /// </summary>
        public int? bIsAtHome { get; set; }
        public double? fAvgActvtLvl { get; set; }
        public int? bIsAlone { get; set; }
        public int? iRapidActionsCnt { get; set; }
        public double? iIsAloneGrade { get; set; }
        public int? iActionCnt { get; set; }
    }
}
