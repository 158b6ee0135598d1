/*
 * Holds one per-device activity index row. IndexDay and IndexCount are nullable, while DeviceId
 * and ActivityTypeId need non-NULL values, and the type is not marked Serializable.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	public class ReportDeviceActivityIndexDataResult : ResultWithIdBaseClass
	{
		public virtual int DeviceId { get; set; }

		public virtual int ActivityTypeId { get; set; }

		public virtual System.DateTime? IndexDay { get; set; }

        public virtual string DeviceLabel { get; set; }

		public virtual System.Nullable<int> IndexCount { get; set; }
	}
}
