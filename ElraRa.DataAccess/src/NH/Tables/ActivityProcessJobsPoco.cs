/*
 * Serializable mapped job record: a Guid Id, start and end panel ids, minimum and maximum activity
 * ids, a process id, a required Created time and optional Started, Finished and newcreatedField
 * times.
 */
using System;
namespace ElraRa.DataAccess.NH.Tables
{
	[Serializable]
	public class ActivityProcessJobsPoco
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
		public virtual DateTime Created
		{
			get;
			set;
		}
		public virtual DateTime? newcreatedField
		{
			get;
			set;
		}
		public virtual DateTime? Started
		{
			get;
			set;
		}
	}
}
