/*
 * Serializable row with the job columns of ActivityProcessJobsPoco except Created, newcreatedField
 * and Started: a Guid Id, panel and activity id bounds, optional finish time and process id.
 */
using System;
using ElraRa.DataAccess.NH.Tables;
namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class CaregiverGetCaregiverIdsGroupForJobProcessResult : ResultWithIdBaseClass
	{
		public virtual Guid Id
		{
			get;
			set;
		}
		public virtual int StartPanelId
		{
			get;
			set;
		}
		public virtual int EndPanelId
		{
			get;
			set;
		}
		public virtual int MinActivityId
		{
			get;
			set;
		}
		public virtual int MaxActivityId
		{
			get;
			set;
		}
		public virtual DateTime? Finished
		{
			get;
			set;
		}
		public virtual int ActivityProcessId
		{
			get;
			set;
		}
	}
}
