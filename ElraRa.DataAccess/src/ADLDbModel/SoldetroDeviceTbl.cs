namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class SoldetroDeviceTbl
    {
        /// <summary>
        /// DevId has the same name and type as DevId on SoldetroAlertsTbl.
        /// </summary>
        public int DevId { get; set; }
        public string DevName { get; set; }
    }
}
