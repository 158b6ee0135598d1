/*
 * Serializable cluster row like the activity rows, except every id is nullable and ActvtId is a
 * long, and it adds a minimum duration, a span held as a double and an optional association Guid.
 */
using System;
using ElraRa.DataAccess.NH.StoredProcedures;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ActivityReportGetClustersResult : ResultWithIdBaseClass
	{
		public virtual long? ActvtId
		{
			get;
			set;
		}
		public virtual int? ActvtDevId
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
		public virtual int? iMinDuration
		{
			get;
			set;
		}
		public virtual double? iSpan
		{
			get;
			set;
		}
		public virtual Guid? AssociationId
		{
			get;
			set;
		}
	}
}
