/*
 * Defines a security level type with seven Authorization strings and a set of per-alert flags,
 * from bGetPanic through GetPresenceAlert.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class SecurityLevelTbl
    {
        public int SecurityLevelId { get; set; }
        public string SecurityLvlType { get; set; }
        public string Authorization1 { get; set; }
        public string Authorization2 { get; set; }
        public string Authorization3 { get; set; }
        public string Authorization4 { get; set; }
        public string Authorization5 { get; set; }
        public string Authorization6 { get; set; }
        public string Authorization7 { get; set; }
        /// <summary>
        /// bGetAlert and bMonitored are strings, unlike the later flags, which are nullable bools
        /// where null is distinct from false.
        /// </summary>
        public string bGetAlert { get; set; }
        public string bMonitored { get; set; }
        /// <summary>
        /// Each nullable flag has three states, true, false and null, so code reading them must
        /// choose how null is treated.
        /// </summary>
        public Nullable<bool> bGetPanic { get; set; }
        public Nullable<bool> bGetActvt { get; set; }
        public Nullable<bool> bGetSmoke { get; set; }
        public Nullable<bool> bGetWtLkge { get; set; }
        public Nullable<bool> bGetFall { get; set; }
        public Nullable<bool> bGetDoor { get; set; }
        public Nullable<bool> bGetNtAtHm { get; set; }
        public Nullable<bool> GetExcessiveActivityAlert { get; set; }
        public Nullable<bool> GetUnexpectedEntryExit { get; set; }
        public Nullable<bool> GetExtremeTemperature { get; set; }
        public Nullable<bool> GetLowActivityAlert { get; set; }
        public Nullable<bool> GetPresenceAlert { get; set; }
    }
}
