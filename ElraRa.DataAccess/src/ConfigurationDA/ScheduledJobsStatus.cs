/*
 * Holds a job id, its status text and the UTC time of that update.
 */
using System;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class ScheduledJobsStatus
{
    public string JobId { get; set; }

    public string StatusType { get; set; }

    public DateTime UpdatedUtc { get; set; }
}
