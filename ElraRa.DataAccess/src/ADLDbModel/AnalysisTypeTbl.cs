/*
 * Lookup row pairing AnalysisTypeId with its AnalysisType name.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AnalysisTypeTbl
    {
        public int AnalysisTypeId { get; set; }
        public string AnalysisType { get; set; }
    }
}
