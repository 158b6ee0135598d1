/*
 * Holds one settings record that keeps iCpId and iUsrId side by side with alert toggles, command
 * strings and labels, and timing values, as plain auto-properties with no behaviour. Nothing here
 * checks that the ids match existing records or that any value falls in a range. The bGet and Get
 * flags are Nullable<bool>, so null has to be handled apart from false.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class CpUsrTblArchive
    {
        public int iCpUsrId { get; set; }

        public int iCpId { get; set; }

        public int iUsrId { get; set; }

        public Nullable<int> TimeZoneOffset { get; set; }

        /// <summary>
        /// bSurveillanceEn and bMovmentMarkerEn are typed Nullable&lt;int&gt;, so they accept any
        /// integer such as 2 or -1, not only 0 and 1.
        /// </summary>
        public Nullable<int> bSurveillanceEn { get; set; }

        public Nullable<int> bMovmentMarkerEn { get; set; }

        public Nullable<int> iMvmtSpn { get; set; }

        public string sCm1Cmd { get; set; }

        public string sCm2Cmd { get; set; }

        public string sCm1Lbl { get; set; }

        public string sCm2Lbl { get; set; }

        public Nullable<bool> bGetPanic { get; set; }

        public Nullable<bool> bGetActvt { get; set; }

        public Nullable<bool> bGetSmoke { get; set; }

        public Nullable<bool> bGetWtLkge { get; set; }

        public Nullable<bool> bGetFall { get; set; }

        public Nullable<bool> bGetDoor { get; set; }

        public Nullable<bool> bGetNtAtHm { get; set; }

        public Nullable<bool> bBypass { get; set; }

        public Nullable<int> iScenCnfigId { get; set; }

        public Nullable<int> iSnstvt { get; set; }

        public Nullable<DateTime> FirstPatternLockDate { get; set; }

        public Nullable<DateTime> LastPatternLockDate { get; set; }

        /// <summary>
        /// ActvtLogicTbl_iSetId is a non-nullable int, so an object built without assigning it
        /// reports 0 rather than null.
        /// </summary>
        public int ActvtLogicTbl_iSetId { get; set; }

        public string InstallationNotes { get; set; }

        public Nullable<bool> GetExcessiveActivityAlert { get; set; }

        public Nullable<bool> GetUnexpectedEntryExit { get; set; }

        public Nullable<bool> GetExtremeTemperature { get; set; }

        public Nullable<bool> bGetTech { get; set; }

        public Nullable<bool> GetLowActivityAlert { get; set; }

        public Nullable<bool> GetPresenceAlert { get; set; }

        public Nullable<int> TimeZoneId { get; set; }

        /// <summary>
        /// AbnormalActivitySensitivity is a decimal, so a fractional value such as 0.75 keeps its
        /// exact digits instead of a binary floating-point approximation.
        /// </summary>
        public Nullable<decimal> AbnormalActivitySensitivity { get; set; }

        public Nullable<DateTime> FirstStepCountTime { get; set; }

        public long RowId { get; set; }

        public Nullable<bool> GetGasAlert { get; set; }
    }
}
