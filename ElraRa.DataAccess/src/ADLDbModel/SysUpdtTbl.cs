/*
 * Records an update date, UpdtDt, for a nullable iCpId, keyed by SysUpdtId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class SysUpdtTbl
    {
        public int SysUpdtId { get; set; }
        public Nullable<int> iCpId { get; set; }
        public Nullable<System.DateTime> UpdtDt { get; set; }
    }
}
