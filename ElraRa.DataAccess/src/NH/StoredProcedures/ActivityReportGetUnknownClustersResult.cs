/*
 * Serializable row with an action id, optional start and end times and optional previous device
 * and room ids, hashed through ResultWithIdBaseClass.
 */
using System;
using ElraRa.DataAccess.NH.Tables;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ActivityReportGetUnknownClustersResult : ResultWithIdBaseClass
	{
		public virtual int iActionId
		{
			get;
			set;
		}
		public virtual DateTime? StartTime
		{
			get;
			set;
		}
		public virtual DateTime? EndTime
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
