/*
 * The per-device day-story settings; only the two heuristic volumes can be null.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IActivityDeviceLogicConfiguration
{
    int DeviceId { get; set; }
    double ISpan { get; set; }
    int? LowHeurisitcVolume { get; set; }
    int? MidHeurisitcVolume { get; set; }
    int MinimalDuration { get; set; }
}
