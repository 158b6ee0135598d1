/*
 * Daily family activity summary row with a required day, optional earliest and latest activity
 * times, and nullable per-room counts plus an out-of-home count.
 */
using System;

namespace ElraRa.DataAccess.NH.StoredProcedures
{
	[Serializable]
	public class ReportFamilyActivityIndexDataResult : ResultWithIdBaseClass
	{
		/// <summary>
		/// IndexDay is a non-nullable DateTime, so a NULL day cannot be loaded here, unlike the
		/// device index result, where it is optional.
		/// </summary>
		public virtual System.DateTime IndexDay { get; set; }

		public virtual System.Nullable<System.DateTime> MinActivty { get; set; }

		public virtual System.Nullable<System.DateTime> MaxActivty { get; set; }

		public virtual System.Nullable<int> RestroomCount { get; set; }

		public virtual System.Nullable<int> BathroomCount { get; set; }

		public virtual System.Nullable<int> DiningRoomCount { get; set; }

		public virtual System.Nullable<int> bedroomCount { get; set; }

		public virtual System.Nullable<int> LivingRoomCount { get; set; }

		public virtual System.Nullable<int> OtherRoomCount { get; set; }

		public virtual System.Nullable<int> OutOfHomeCount { get; set; }
	}
}
