/*
 * Report filter by account, panel, device, resolution and time ranges; DeviceId is a string here
 * but an int? in IDevice.
 */
namespace ElraRa.Infrastructure.Reports;

public interface IStepCountReportFilter
{
    string Account { get; set; }
    List<ITimeRange> TimeRanges { get; set; }
    int PanelId { get; set; }
    string DeviceId { get; set; }
    string TimeResolution { get; set; }
}
