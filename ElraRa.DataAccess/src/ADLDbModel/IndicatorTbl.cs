/*
 * Entity row pairing an integer IndicatorId with its Indicator text.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class IndicatorTbl
    {
        public int IndicatorId { get; set; }
        public string Indicator { get; set; }
    }
}
