/*
 * Carries the same job id, status type and UTC time as ScheduledJobsStatus, plus a Guid RowId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ScheduledJobsStatusHistory
    {
        public string JobId { get; set; }
        public string StatusType { get; set; }
        public System.DateTime UpdatedUtc { get; set; }
        public System.Guid RowId { get; set; }
    }
}
