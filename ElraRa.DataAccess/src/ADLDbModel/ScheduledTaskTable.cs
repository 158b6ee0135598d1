/*
 * Describes a scheduled task by key and parameter string, with a nullable enable flag, interval in
 * minutes, start time and group id.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ScheduledTaskTable
    {
        public int ScheduledTaskID { get; set; }
        public string sKey { get; set; }
        public string Params { get; set; }
        public Nullable<bool> Enable { get; set; }
        public Nullable<int> IntervalInMinutes { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<int> GroupNameID { get; set; }
    }
}
