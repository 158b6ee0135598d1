/*
 * Row of four nullable ints, ConfigSetID, iCpId, UpdatePanelTaskTableID and State, so any of these
 * columns may come back NULL.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class RecoverPanelsExpiredPushConfigStateResult : ResultWithIdBaseClass
	{
		public virtual System.Nullable<int> ConfigSetID { get; set; }
		public virtual System.Nullable<int> iCpId { get; set; }
		public virtual System.Nullable<int> UpdatePanelTaskTableID { get; set; }
		public virtual System.Nullable<int> State { get; set; }
	}
}
