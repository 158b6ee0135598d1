/*
 * Entity for a job keyed by Guid that covers a panel-id range and an activity-id range, with a
 * creation time and nullable started and finished times.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActivityProcessJobs
{
    public Guid Id { get; set; }

    public int StartPanelId { get; set; }

    public int EndPanelId { get; set; }

    public int MinActivityId { get; set; }

    public int MaxActivityId { get; set; }

    public DateTime? Finished { get; set; }

    public int ActivityProcessId { get; set; }

    public DateTime Created { get; set; }

    public DateTime? newcreatedField { get; set; }

    public DateTime? Started { get; set; }
}
