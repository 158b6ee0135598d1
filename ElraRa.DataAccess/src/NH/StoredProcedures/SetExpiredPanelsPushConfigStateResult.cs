/*
 * Has the same four nullable-int shape as RecoverPanelsExpiredPushConfigStateResult, so each of
 * ConfigSetID, iCpId, UpdatePanelTaskTableID and State may be NULL.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class SetExpiredPanelsPushConfigStateResult : ResultWithIdBaseClass
	{
		public virtual System.Nullable<int> ConfigSetID { get; set; }
		public virtual System.Nullable<int> iCpId { get; set; }
		public virtual System.Nullable<int> UpdatePanelTaskTableID { get; set; }
		public virtual System.Nullable<int> State { get; set; }
	}
}
