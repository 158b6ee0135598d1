/*
 * Entity row holding one ListVal string under an optional ListId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class ListRecordsTbl
    {
        public int ListRecId { get; set; }
        public int? ListId { get; set; }
        public string ListVal { get; set; }
    }
}
