/*
 * Stores a trend analysis point for a nullable iRtConfigId at TrndDt, with nullable double fields:
 * Value, Temp1 to Temp3, Trend and the two thresholds Th1 and Th2.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class TrndAnlsTbl
    {
        public int iTrndAnlsId { get; set; }
        public Nullable<int> iRtConfigId { get; set; }
        public Nullable<System.DateTime> TrndDt { get; set; }
        public Nullable<double> Value { get; set; }
        public Nullable<double> Temp1 { get; set; }
        public Nullable<double> Temp2 { get; set; }
        public Nullable<double> Temp3 { get; set; }
        public Nullable<double> Trend { get; set; }
        public Nullable<double> Th1 { get; set; }
        public Nullable<double> Th2 { get; set; }
    }
}
