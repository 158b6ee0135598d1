/*
 * Pairs an integer configuration type id with its text label, sRtConfig.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class RtConfigTypeTbl
    {
        public int iRtConfigTypeId { get; set; }
        public string sRtConfig { get; set; }
    }
}
