/*
 * A report: its time resolution as text, plus step data for each device.
 */
namespace ElraRa.Infrastructure.Reports;

public interface IStepCountReport
{
    string TimeResolution { get; set; }
    List<IDeviceStepCountInformation> Devices { get; set; }
}
