/*
 * Describes one group of panels with a nullable long group index, a panel count, and start and end
 * panel ids, all of them nullable.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class UspPanelGetPanelIdsGroupResult : ResultWithIdBaseClass
	{
		public virtual System.Nullable<long> GroupIndex { get; set; }

		public virtual System.Nullable<int> PanelsCount { get; set; }

		public virtual System.Nullable<int> StartPanelId { get; set; }

		public virtual System.Nullable<int> EndPanelId { get; set; }
	}
}
