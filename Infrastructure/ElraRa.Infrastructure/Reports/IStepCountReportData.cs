/*
 * Wraps a single IStepCountReport.
 */
namespace ElraRa.Infrastructure.Reports;

public interface IStepCountReportData
{
    IStepCountReport StepCountReport { get; set; }
}
