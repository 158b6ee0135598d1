/*
 * Pairs a group type id with its name, StdPtrnGrpTypeName.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class StdPtrnGrpTypeTbl
    {
        public int StdPtrnGrpTypeId { get; set; }
        public string StdPtrnGrpTypeName { get; set; }
    }
}
