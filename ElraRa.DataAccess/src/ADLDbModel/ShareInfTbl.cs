/*
 * Records how a patient's information is shared with another user: a pass code, sharing level and
 * GUID string, plus nullable per-alert flags and the SMS or email channels for alerts and reports.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ShareInfTbl
    {
        public int ShareInfId { get; set; }
        public int PatientId { get; set; }
        public int ShareUserId { get; set; }
        /// <summary>
        /// PassCode and GUID are plain strings; nothing here restricts their length or format.
        /// </summary>
        public string PassCode { get; set; }
        public Nullable<int> SharingLvl { get; set; }
        public string GUID { get; set; }
        public Nullable<bool> bGetPanic { get; set; }
        public Nullable<bool> bGetActvt { get; set; }
        public Nullable<bool> bGetSmoke { get; set; }
        public Nullable<bool> bGetWtLkge { get; set; }
        public Nullable<bool> bGetFall { get; set; }
        public Nullable<bool> bGetDoor { get; set; }
        public Nullable<bool> bGetNtAtHm { get; set; }
        public Nullable<bool> bGetTech { get; set; }
        /// <summary>
        /// The notification flags come in pairs, AlertNotificationSMS and AlertNotificationEmail,
        /// DailyReportSMS and DailyReportEmail, and later SendReportsBySMS and SendReportsByEmail,
        /// each nullable.
        /// </summary>
        public Nullable<bool> AlertNotificationSMS { get; set; }
        public Nullable<bool> AlertNotificationEmail { get; set; }
        public Nullable<bool> DailyReportSMS { get; set; }
        public Nullable<bool> DailyReportEmail { get; set; }
        public Nullable<bool> GetExcessiveActivityAlert { get; set; }
        public Nullable<bool> GetUnexpectedEntryExit { get; set; }
        public Nullable<bool> GetExtremeTemperature { get; set; }
        public string CareGiverType { get; set; }
        public Nullable<bool> GetPresenceAlert { get; set; }
        public Nullable<bool> GetLowActivityAlert { get; set; }
        public Nullable<bool> SendReportsBySMS { get; set; }
        public Nullable<bool> SendReportsByEmail { get; set; }
        public Nullable<bool> GetGasAlert { get; set; }
    }
}
