/*
 * Logs a command entry keyed by iShrUserCmdId, with nullable iShrUsrId, iPtntId and iCmdId, a
 * LogDt date, iActvSession and two integer parameters, Param1 and Param2.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ShrUsrCmdTbl
    {
        public int iShrUserCmdId { get; set; }
        public Nullable<int> iShrUsrId { get; set; }
        public Nullable<int> iPtntId { get; set; }
        public Nullable<int> iCmdId { get; set; }
        public Nullable<System.DateTime> LogDt { get; set; }
        public Nullable<int> iActvSession { get; set; }
        public Nullable<int> Param1 { get; set; }
        public Nullable<int> Param2 { get; set; }
    }
}
