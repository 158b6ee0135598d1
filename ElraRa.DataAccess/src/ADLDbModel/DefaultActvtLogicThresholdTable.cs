/*
 * Holds a default threshold row keyed by DefaultActvtLogicThresholdId and an optional
 * iReportSetId, with nullable double values dProbability, dAverage, dStdv, dMin and dMax and three
 * threshold levels.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// This table contains the default threshold values for injury alerts.
    /// </summary>
    public class DefaultActvtLogicThresholdTable
    {
        public int DefaultActvtLogicThresholdId { get; set; }
        public Nullable<int> iReportSetId { get; set; }
        public Nullable<double> dProbability { get; set; }
        public Nullable<double> dAverage { get; set; }
        public Nullable<double> dStdv { get; set; }
        public Nullable<double> dMin { get; set; }
        public Nullable<double> dMax { get; set; }
        /// <summary>
        /// ThresholdLow, ThresholdMid and ThresholdHigh are independent nullable values; nothing
        /// here keeps them in order.
        /// </summary>
        public Nullable<double> ThresholdLow { get; set; }
        public Nullable<double> ThresholdMid { get; set; }
        public Nullable<double> ThresholdHigh { get; set; }
    }
}
