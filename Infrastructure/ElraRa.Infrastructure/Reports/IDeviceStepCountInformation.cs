/*
 * Pairs one device with its list of step count intervals.
 */
namespace ElraRa.Infrastructure.Reports;

public interface IDeviceStepCountInformation
{
    IDevice Device { get; set; }
    List<IStepCountInformation> StepCountInformations { get; set; }
}
