/*
 * A time range whose start is required and whose end may be null.
 */
namespace ElraRa.Infrastructure.Reports;

public interface ITimeRange
{
    DateTime StartTime { get; set; }
    DateTime? EndTime { get; set; }
}
