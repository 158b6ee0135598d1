/*
 * Pairs a device's activity status details with the nullable time of its first step count.
 */
using ElraRa.Infrastructure.Interfaces.Activity;

namespace ElraRa.Infrastructure.Reports
{
    public interface IStepCountReportOption
    {
        IActivityStatusDeviceDetails Device { get; set; }
        DateTime? FirstStepCount { get; set; }
    }
}
