/*
 * Holds one shared user's alert preferences within an account. It has nullable flags for each
 * alert kind and for SMS and email delivery of alerts and daily reports, the package and security
 * level ids, and non-nullable installed and supported indicators.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class UspAlertsSettingsGetAlertPreferencesForUsersInAccountResult : ResultWithIdBaseClass
	{
		public virtual int ShareUserId { get; set; }

		public virtual System.Nullable<bool> bGetPanic { get; set; }

		public virtual System.Nullable<bool> bGetActvt { get; set; }

		public virtual System.Nullable<bool> bGetSmoke { get; set; }

		public virtual System.Nullable<bool> GetGasAlert { get; set; }

		public virtual System.Nullable<bool> bGetWtLkge { get; set; }

		public virtual System.Nullable<bool> bGetFall { get; set; }

		public virtual System.Nullable<bool> bGetDoor { get; set; }

		public virtual System.Nullable<bool> bGetNtAtHm { get; set; }

		public virtual System.Nullable<bool> bGetTech { get; set; }

		public virtual System.Nullable<bool> AlertNotificationSMS { get; set; }

		public virtual System.Nullable<bool> AlertNotificationEmail { get; set; }

		public virtual System.Nullable<bool> DailyReportSMS { get; set; }

		public virtual System.Nullable<bool> DailyReportEmail { get; set; }

		public virtual System.Nullable<bool> GetUnexpectedEntryExit { get; set; }

		public virtual System.Nullable<bool> GetExtremeTemperature { get; set; }

		/// <summary>
		/// GetLowActivityAlert, GetPresenceAlert and GetExcessiveActivityAlert are bool? here but
		/// int? in GetMonitoringResult, so values moved between the two need conversion.
		/// </summary>
		public virtual System.Nullable<bool> GetLowActivityAlert { get; set; }

		public virtual System.Nullable<bool> GetPresenceAlert { get; set; }

		public virtual System.Nullable<bool> GetExcessiveActivityAlert { get; set; }

		public virtual System.Nullable<int> ControlPanelServicePackageId { get; set; }

		public virtual System.Nullable<int> SecurityLevelId { get; set; }

		/// <summary>
		/// These six ints are non-nullable, so a NULL in any of their columns stops the row from
		/// loading. In GetMonitoringResult, the three Supported values are int? instead.
		/// </summary>
		public virtual int isWaterLeakageInstalled { get; set; }

		public virtual int isSmokeDetectorInstalled { get; set; }

		public virtual int isGasAlarmInstalled { get; set; }

		public virtual int AnalyticSupported { get; set; }

        public virtual int ExpressSupported { get; set; }

        public virtual int PersSupported { get; set; }
	}
}
