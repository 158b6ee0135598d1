/*
 * Holds one daily row linked by iRtConfigId, with an optional date, three nullable double values
 * DlyFncVal, DlyDifVal and DlyFncDifLvl, and an alert status id.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "DlyFncTbl"
    /// </summary>
    public class DlyFncTbl
    {
        public int DlyFncId { get; set; }
        public Nullable<System.DateTime> DlyFuncDt { get; set; }
        public Nullable<int> iRtConfigId { get; set; }
        public Nullable<double> DlyFncVal { get; set; }
        public Nullable<double> DlyDifVal { get; set; }
        public Nullable<double> DlyFncDifLvl { get; set; }
        public Nullable<int> iAlertStatusId { get; set; }
    }
}
