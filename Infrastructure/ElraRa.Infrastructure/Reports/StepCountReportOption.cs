/*
 * Settable implementation of IStepCountReportOption; Device starts null and FirstStepCount holds
 * no value until set.
 */
using ElraRa.Infrastructure.Interfaces.Activity;

namespace ElraRa.Infrastructure.Reports
{
    public class StepCountReportOption : IStepCountReportOption
    {
        public IActivityStatusDeviceDetails Device { get; set; }
        public DateTime? FirstStepCount { get; set; }
    }
}
