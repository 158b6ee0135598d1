/*
 * Keeps one sharing record that links PatientId to ShareUserId, with a PassCode, SharingLvl and
 * GUID text, and toggles for each alert type and for report delivery, all as plain settable
 * properties. Every toggle is a Nullable<bool>, so each has three states, and null must be handled
 * apart from false.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class ShareInfTblArchive
    {
        public int ShareInfId { get; set; }

        public int PatientId { get; set; }

        public int ShareUserId { get; set; }

        public string PassCode { get; set; }

        public Nullable<int> SharingLvl { get; set; }

        /// <summary>
        /// GUID is stored as a string, not System.Guid, so nothing checks its format on assignment,
        /// and equality with == is a case-sensitive text comparison.
        /// </summary>
        public string GUID { get; set; }

        public Nullable<bool> bGetPanic { get; set; }

        public Nullable<bool> bGetActvt { get; set; }

        public Nullable<bool> bGetSmoke { get; set; }

        public Nullable<bool> bGetWtLkge { get; set; }

        public Nullable<bool> bGetFall { get; set; }

        public Nullable<bool> bGetDoor { get; set; }

        public Nullable<bool> bGetNtAtHm { get; set; }

        public Nullable<bool> bGetTech { get; set; }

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

        public long RowId { get; set; }

        public Nullable<bool> GetGasAlert { get; set; }
    }
}
