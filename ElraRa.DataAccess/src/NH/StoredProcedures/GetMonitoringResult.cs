/*
 * Result row for a monitoring query that mixes a user's profile and contact details, panel and
 * device settings, alert opt-ins, supported features, and activity and location data. Every
 * property is virtual so NHibernate can proxy the type, and most are nullable so their columns may
 * come back NULL.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	/// <summary>
	/// Marked Serializable so instances can pass through .NET serialization.
	/// </summary>
	[Serializable]
	public class GetMonitoringResult : ResultWithIdBaseClass
	{
		public virtual System.Nullable<int> iCpId { get; set; }
		/// <summary>
		/// This is a non-nullable int, so a NULL CmsUserId column cannot be assigned here.
		/// </summary>
		public virtual int CmsUserId { get; set; }
		public virtual string CmsUserName { get; set; }
		public virtual string Photo { get; set; }
		public virtual System.Nullable<int> SecurityLevelId { get; set; }
		public virtual string FirstName { get; set; }
		public virtual string LastName { get; set; }
		public virtual System.Nullable<System.DateTime> BirthDate { get; set; }
		public virtual System.Nullable<bool> Gender { get; set; }
		public virtual System.Nullable<int> CountryId { get; set; }
		public virtual string Provience { get; set; }
		public virtual string ZipCode { get; set; }
		public virtual string Email { get; set; }
		public virtual string HomeAddress { get; set; }
		public virtual string PhoneAtHome { get; set; }
		public virtual string MobileNum { get; set; }
		/// <summary>
		/// Also non-nullable, with the same NULL restriction as CmsUserId.
		/// </summary>
		public virtual int VendorId { get; set; }
		public virtual System.Nullable<bool> bEnDbgRprts { get; set; }
		public virtual string GeneralId { get; set; }
		public virtual string ResidentCode { get; set; }
		/// <summary>
		/// Typed int? rather than bool? like the other b-prefixed flags, so it holds a numeric
		/// value.
		/// </summary>
		public virtual System.Nullable<int> bSurveillanceEn { get; set; }
		public virtual string sCm1Lbl { get; set; }
		public virtual string sCm2Lbl { get; set; }
		public virtual string Account { get; set; }
		public virtual string SimNum { get; set; }
		public virtual System.Nullable<int> TimeZoneOffset { get; set; }
		public virtual System.Nullable<int> iMvmtSpn { get; set; }
		public virtual System.Nullable<int> iDtmfCode { get; set; }
		public virtual System.Nullable<int> iActv { get; set; }
		public virtual System.Nullable<bool> bGetPanic { get; set; }
		public virtual System.Nullable<bool> bGetActvt { get; set; }
		public virtual System.Nullable<bool> bGetSmoke { get; set; }
		public virtual System.Nullable<bool> GetGasAlert { get; set; }
		public virtual System.Nullable<bool> bGetWtLkge { get; set; }
		public virtual System.Nullable<bool> bGetFall { get; set; }
		public virtual System.Nullable<bool> bGetDoor { get; set; }
		public virtual System.Nullable<bool> bGetNtAtHm { get; set; }
		public virtual System.Nullable<bool> bGetTech { get; set; }
		/// <summary>
		/// GetExcessiveActivityAlert, GetLowActivityAlert and GetPresenceAlert are int? here, while
		/// the alert-preferences result declares the same names as bool?, so code copying between
		/// the two must convert.
		/// </summary>
		public virtual System.Nullable<int> GetExcessiveActivityAlert { get; set; }
		public virtual System.Nullable<bool> GetUnexpectedEntryExit { get; set; }
		public virtual System.Nullable<bool> GetExtremeTemperature { get; set; }
		/// <summary>
		/// These three are int? here but non-nullable int in
		/// UspAlertsSettingsGetAlertPreferencesForUsersInAccountResult, so a NULL here has no
		/// direct counterpart there.
		/// </summary>
		public virtual System.Nullable<int> AnalyticSupported { get; set; }
		public virtual System.Nullable<int> ExpressSupported { get; set; }
		public virtual System.Nullable<int> PersSupported { get; set; }
		public virtual System.Nullable<int> ControlPanelServicePackageId { get; set; }
		public virtual System.Nullable<int> DeviceType { get; set; }
		public virtual System.Nullable<System.DateTime> StatusDateTime { get; set; }
		public virtual System.Nullable<int> GetLowActivityAlert { get; set; }
		public virtual System.Nullable<int> GetPresenceAlert { get; set; }
		public virtual System.Nullable<bool> SupportDeviceSync { get; set; }
		public virtual System.Nullable<bool> SupportEpa { get; set; }
		public virtual System.Nullable<System.DateTime> FirstStepCountTime { get; set; }
		public virtual string CodeName { get; set; }
		public virtual System.Nullable<bool> isAdl { get; set; }
		public virtual string ActivityDevType { get; set; }
		public virtual System.Nullable<int> iDevRoomId { get; set; }
		public virtual System.Nullable<System.DateTime> LocationTime { get; set; }
		public virtual string sLabel { get; set; }
		/// <summary>
		/// This is int? here, whereas UspExpressGetLastLocationResult.IsAtHome is a non-nullable
		/// bool.
		/// </summary>
		public virtual System.Nullable<int> IsAtHome { get; set; }
		public virtual System.Nullable<int> PoSALastActivityType { get; set; }
		public virtual string MovementLevel { get; set; }
		public virtual string OpenAlertsList { get; set; }
		public virtual System.Nullable<int> ActCount { get; set; }
		public virtual System.Nullable<int> iActivityDevId { get; set; }
		/// <summary>
		/// The three installed indicators are non-nullable ints, so each column needs a value for
		/// the row to load.
		/// </summary>
		public virtual int isWaterLeakageInstalled { get; set; }
		public virtual int isSmokeDetectorInstalled { get; set; }
		public virtual int IsGasAlarmInstalled { get; set; }
	}
}
