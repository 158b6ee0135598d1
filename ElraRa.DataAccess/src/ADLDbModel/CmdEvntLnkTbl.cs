/*
 * Link row joining iCmdId and iEvntId, with an iLinkType and an iCmdDevId; every column except
 * iLinkId is nullable.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class CmdEvntLnkTbl
    {
        public int iLinkId { get; set; }
        public int? iCmdId { get; set; }
        public int? iEvntId { get; set; }
        public int? iLinkType { get; set; }
        public int? iCmdDevId { get; set; }
    }
}
