/*
 * Stores one daily pattern row: an optional date, analysis type, panel, device type and room,
 * followed by twenty-four nullable boolean slots iIntrvl0 through iIntrvl23.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "DailyPatternTbl" table represents all the daily activity patterns per routine
    /// </summary>
    public class DailyPatternTbl
    {
        public int iDailyPatternId { get; set; }
        public Nullable<System.DateTime> dDailyPatternDt { get; set; }
        public Nullable<int> AnalysisTypeId { get; set; }
        public Nullable<int> iCpId { get; set; }
        public Nullable<int> iDevTypeId { get; set; }
        public Nullable<int> iDvRoomId { get; set; }
        /// <summary>
        /// The 24 slots are separate properties rather than an array, so code that reads them by
        /// position must map each index to a property name, for example index 5 to iIntrvl5. Each
        /// slot is bool?, so null is distinct from false, and a row can leave any slot unset.
        /// </summary>
        public Nullable<bool> iIntrvl0 { get; set; }
        public Nullable<bool> iIntrvl1 { get; set; }
        public Nullable<bool> iIntrvl2 { get; set; }
        public Nullable<bool> iIntrvl3 { get; set; }
        public Nullable<bool> iIntrvl4 { get; set; }
        public Nullable<bool> iIntrvl5 { get; set; }
        public Nullable<bool> iIntrvl6 { get; set; }
        public Nullable<bool> iIntrvl7 { get; set; }
        public Nullable<bool> iIntrvl8 { get; set; }
        public Nullable<bool> iIntrvl9 { get; set; }
        public Nullable<bool> iIntrvl10 { get; set; }
        public Nullable<bool> iIntrvl11 { get; set; }
        public Nullable<bool> iIntrvl12 { get; set; }
        public Nullable<bool> iIntrvl13 { get; set; }
        public Nullable<bool> iIntrvl14 { get; set; }
        public Nullable<bool> iIntrvl15 { get; set; }
        public Nullable<bool> iIntrvl16 { get; set; }
        public Nullable<bool> iIntrvl17 { get; set; }
        public Nullable<bool> iIntrvl18 { get; set; }
        public Nullable<bool> iIntrvl19 { get; set; }
        public Nullable<bool> iIntrvl20 { get; set; }
        public Nullable<bool> iIntrvl21 { get; set; }
        public Nullable<bool> iIntrvl22 { get; set; }
        public Nullable<bool> iIntrvl23 { get; set; }
    }
}
