/*
 * Holds one step-count row with a device raw id, an hour count, a required report date and a
 * nullable total.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class GetStepCountByTimeRangesResult : ResultWithIdBaseClass
	{
		public virtual string DeviceRawId { get; set; }
		public virtual int HourCount { get; set; }
		public virtual System.DateTime ReportDate { get; set; }
		public virtual System.Nullable<int> TotalSteps { get; set; }
	}
}
