/*
 * Stores a nullable step count for one panel and DailyHour, split by MinutePartOfHour, with the
 * same moment kept as panel, panel UTC, server and server UTC time, plus a raw device id and the
 * related CpTbl panel.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ResidentHourlyStepRecords
    {
        public int Id { get; set; }
        public int PanelId { get; set; }
        public System.DateTime DailyHour { get; set; }
        public Nullable<int> StepCount { get; set; }
        public int MinutePartOfHour { get; set; }
        public System.DateTime PanelTime { get; set; }
        public System.DateTime PanelUTCTime { get; set; }
        public System.DateTime ServerTime { get; set; }
        public System.DateTime ServerUTCTime { get; set; }
        public Nullable<System.DateTime> UpdatedUtc { get; set; }
        public string DeviceRawId { get; set; }
    
        public virtual CpTbl Panel { get; set; }
    }
}
