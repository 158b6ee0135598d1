/*
 * Same job id, status and UTC time fields as ScheduledJobsStatus, plus a Guid RowId per row.
 */
using System;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class ScheduledJobsStatusHistory
{
    public string JobId { get; set; }

    public string StatusType { get; set; }

    public DateTime UpdatedUtc { get; set; }

    public Guid RowId { get; set; }
}
