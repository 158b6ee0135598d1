namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class SoldetroUsrsTbl
    {
        /// <summary>
        /// Uid has the same name and type as the nullable Uid on SoldetroAlertsTbl.
        /// </summary>
        public int Uid { get; set; }
        public string Uname { get; set; }
        public string Upassword { get; set; }
        public string LorritorAccount { get; set; }
    }
}
