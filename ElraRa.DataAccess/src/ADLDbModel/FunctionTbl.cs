/*
 * Holds one function entry: its name, an image URL, a label and an sBtnCls string.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "FunctionTbl"
    /// </summary>
    public class FunctionTbl
    {
        public int FunctionId { get; set; }
        public string FunctionName { get; set; }
        public string ImgUrl { get; set; }
        public string sLabel { get; set; }
        public string sBtnCls { get; set; }
    }
}
