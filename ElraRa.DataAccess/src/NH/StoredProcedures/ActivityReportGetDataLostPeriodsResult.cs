/*
 * Serializable row with an int id and row type, optional Started and Ended times, and optional
 * previous device and room ids, hashed through ResultWithIdBaseClass.
 */
using System;
using ElraRa.DataAccess.NH.StoredProcedures;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ActivityReportGetDataLostPeriodsResult : ResultWithIdBaseClass
	{
		public virtual int id
		{
			get;
			set;
		}
		public virtual int RowType
		{
			get;
			set;
		}
		public virtual DateTime? Started
		{
			get;
			set;
		}
		public virtual DateTime? Ended
		{
			get;
			set;
		}
		public virtual int? PreviousDeviceId
		{
			get;
			set;
		}
		public virtual int? PreviousRoomId
		{
			get;
			set;
		}
	}
}
