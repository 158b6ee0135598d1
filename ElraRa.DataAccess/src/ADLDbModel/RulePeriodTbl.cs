/*
 * Labels a period with nullable start and end times and a text label, keyed by iRulePeriodId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class RulePeriodTbl
    {
        public int iRulePeriodId { get; set; }
        public Nullable<System.DateTime> tPriodStartTime { get; set; }
        public Nullable<System.DateTime> tPriodEndTime { get; set; }
        public string sPriodLbl { get; set; }
    }
}
