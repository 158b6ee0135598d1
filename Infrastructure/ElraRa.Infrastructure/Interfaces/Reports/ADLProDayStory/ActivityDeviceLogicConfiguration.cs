/*
 * Per-device settings for the day-story logic: ISpan, a minimal duration, and two heuristic volume
 * levels that can each be null.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class ActivityDeviceLogicConfiguration : IActivityDeviceLogicConfiguration
{
    public int DeviceId { get; set; }
    public double ISpan { get; set; }
    public int? LowHeurisitcVolume { get; set; }
    public int? MidHeurisitcVolume { get; set; }
    public int MinimalDuration { get; set; }
}
