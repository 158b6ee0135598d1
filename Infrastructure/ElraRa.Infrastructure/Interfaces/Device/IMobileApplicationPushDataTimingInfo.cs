/*
 * Timing of a push run: the current time, the last run time, and the delay in minutes before the
 * next run.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IMobileApplicationPushDataTimingInfo
    {
        DateTime NowUtc { get; set; }
        int DelayToNextRunMinutes { get; set; }
        DateTime LastRunUtc { get; set; }
    }
}
