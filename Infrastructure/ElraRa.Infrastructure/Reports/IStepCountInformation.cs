/*
 * One interval, with start and end times and a nullable step count.
 */
namespace ElraRa.Infrastructure.Reports;

public interface IStepCountInformation
{
    DateTime StartTime { get; set; }
    DateTime EndTime { get; set; }
    int? StepCount { get; set; }
}
