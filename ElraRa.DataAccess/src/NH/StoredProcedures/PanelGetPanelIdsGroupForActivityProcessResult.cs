/*
 * Carries one row of a panel group with a Guid id, start and end panel ids, min and max activity
 * ids, an optional Finished time and an activity-process id.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	public class PanelGetPanelIdsGroupForActivityProcessResult : ResultWithIdBaseClass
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
