/*
 * Last known location of a panel, with a required at-home flag and panel id, plus nullable
 * activity type, device id, label and time.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class UspExpressGetLastLocationResult : ResultWithIdBaseClass
	{
		public virtual bool IsAtHome { get; set; }

		public virtual int PanelId { get; set; }

		public virtual System.Nullable<int> ActivityTypeId { get; set; }

		public virtual System.Nullable<int> DeviceId { get; set; }

		public virtual string Label { get; set; }

		public virtual System.Nullable<System.DateTime> ActivityDateTime { get; set; }
	}
}
