/*
 * An add-only collection of per-device logic configurations.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IActivityDeviceLogicConfigurationCollection
{
    void Add(IActivityDeviceLogicConfiguration item);
}
