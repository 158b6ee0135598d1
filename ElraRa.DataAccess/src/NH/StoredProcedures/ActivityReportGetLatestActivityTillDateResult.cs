/*
 * Serializable row matching ActivityReportGetActivitiesResult member for member: non-null activity
 * and device ids plus nullable times, room id and threshold, and a string label.
 */
using System;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ActivityReportGetLatestActivityTillDateResult : ResultWithIdBaseClass
	{
		public virtual int ActvtId
		{
			get;
			set;
		}
		public virtual int ActvtDevId
		{
			get;
			set;
		}
		public virtual DateTime? DateTime
		{
			get;
			set;
		}
		public virtual DateTime? EndTime
		{
			get;
			set;
		}
		public virtual int? iDevRoomId
		{
			get;
			set;
		}
		public virtual string sLabel
		{
			get;
			set;
		}
		public virtual int? UnknownLocationThreshold
		{
			get;
			set;
		}
	}
}
