/*
 * Serializable row with an activity id and device id, optional start and end times, room id, label
 * and unknown-location threshold; hashing comes from ResultWithIdBaseClass.
 */
using System;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ActivityReportGetActivitiesResult : ResultWithIdBaseClass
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
