/*
 * Entity row holding one AlertVal string under an optional AlertId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class SoldetroAlertValsTbl
    {
        public int ValId { get; set; }
        public int? AlertId { get; set; }
        public string AlertVal { get; set; }
    }
}
