/*
 * Pairs a panel id with a nullable UTC timestamp for its offline alert.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class PanelGetPanelNotifiedStateResult : ResultWithIdBaseClass
	{
		public virtual int PanelId { get; set; }
		public virtual System.Nullable<System.DateTime> OfflineAlertSentUtc { get; set; }
	}
}
