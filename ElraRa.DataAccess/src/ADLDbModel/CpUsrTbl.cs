/*
 * Holds the settings that tie one panel id to one user id. They include alert switches, two
 * command and label string pairs, sensitivity values, pattern lock dates, time zone data and
 * installation notes. The CpTbl and CmsUserTbl navigation properties link the row to its panel and
 * user records.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents the control panel user settings for different functionalities
    /// </summary>
    public class CpUsrTbl
    {
        /// <summary>
        /// The user ID of this control panel
        /// </summary>
        public int iCpUsrId { get; set; }
        /// <summary>
        /// The ID of the control panel
        /// </summary>
        public int iCpId { get; set; }
        /// <summary>
        /// iUsrId
        /// </summary>
        public int iUsrId { get; set; }
        public Nullable<int> TimeZoneOffset { get; set; }
        /// <summary>
        /// Although named like flags, bSurveillanceEn and bMovmentMarkerEn are nullable ints, not
        /// bools, so they hold integers and null is a third state.
        /// </summary>
        public Nullable<int> bSurveillanceEn { get; set; }
        public Nullable<int> bMovmentMarkerEn { get; set; }
        public Nullable<int> iMvmtSpn { get; set; }
        public string sCm1Cmd { get; set; }
        public string sCm2Cmd { get; set; }
        public string sCm1Lbl { get; set; }
        public string sCm2Lbl { get; set; }
        /// <summary>
        /// The bGet and Get alert switches are bool?, so null (not set) is distinct from false.
        /// </summary>
        public bool? bGetPanic { get; set; }
        public bool? bGetActvt { get; set; }
        public bool? bGetSmoke { get; set; }
        public bool? bGetWtLkge { get; set; }
        public bool? bGetFall { get; set; }
        public bool? bGetDoor { get; set; }
        public bool? bGetNtAtHm { get; set; }
        public bool? bBypass { get; set; }
        public Nullable<int> iScenCnfigId { get; set; }
        public Nullable<int> iSnstvt { get; set; }

        /// <summary>
        /// First and last pattern lock dates are each nullable and may be absent independently.
        /// </summary>
        public Nullable<System.DateTime> FirstPatternLockDate { get; set; }

        public Nullable<System.DateTime> LastPatternLockDate { get; set; }

        /// <summary>
        /// ActvtLogicTbl_iSetId is a required int, so an instance that was never assigned carries
        /// zero.
        /// </summary>
        public int ActvtLogicTbl_iSetId { get; set; }
        public string InstallationNotes { get; set; }
        public bool? GetExcessiveActivityAlert { get; set; }
        public bool? GetUnexpectedEntryExit { get; set; }
        public bool? GetExtremeTemperature { get; set; }
        public bool? bGetTech { get; set; }
        public bool? GetLowActivityAlert { get; set; }
        public bool? GetPresenceAlert { get; set; }
        public int? TimeZoneId { get; set; }
        /// <summary>
        /// AbnormalActivitySensitivity is a decimal, unlike the integer iSnstvt above.
        /// </summary>
        public decimal? AbnormalActivitySensitivity { get; set; }
        public DateTime? FirstStepCountTime { get; set; }
        public bool? GetGasAlert { get; set; }
    
        public virtual CpTbl CpTbl { get; set; }
        public virtual CmsUserTbl CmsUserTbl { get; set; }
    }
}
