/*
 * Has the same row shape as the activity-process group result, with a Guid id, panel and activity
 * id bounds, an optional Finished time and a process id, but this one is marked Serializable.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class PanelGetPanelIdsGroupForJobProcessResult : ResultWithIdBaseClass
	{
		public virtual System.Guid Id { get; set; }

		public virtual int StartPanelId { get; set; }

		public virtual int EndPanelId { get; set; }

		public virtual int MinActivityId { get; set; }

		public virtual int MaxActivityId { get; set; }

		public virtual System.Nullable<System.DateTime> Finished { get; set; }

		public virtual int ActivityProcessId { get; set; }
	}
}
