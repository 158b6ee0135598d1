/*
 * Holds a status type string for a job id together with its UTC update time.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ScheduledJobsStatus
    {
        public string JobId { get; set; }
        public string StatusType { get; set; }
        public System.DateTime UpdatedUtc { get; set; }
    }
}
