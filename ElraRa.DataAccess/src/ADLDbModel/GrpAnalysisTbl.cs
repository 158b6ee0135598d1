using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "GrpAnalysisTbl" Represent statistical analysis of peoples group activity patterns
    /// </summary>
    public class GrpAnalysisTbl
    {
        /// <summary>
        /// Both statistics are nullable doubles and can be null independently.
        /// </summary>
        public int GrpAnalysisId { get; set; }
        public Nullable<double> GrpAvgAnalysis { get; set; }
        public Nullable<double> GrpStdevAnalysis { get; set; }
    }
}
