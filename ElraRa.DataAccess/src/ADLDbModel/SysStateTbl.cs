/*
 * Pairs a system state id with its text, sSysState.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class SysStateTbl
    {
        public int iSysStateId { get; set; }
        public string sSysState { get; set; }
    }
}
