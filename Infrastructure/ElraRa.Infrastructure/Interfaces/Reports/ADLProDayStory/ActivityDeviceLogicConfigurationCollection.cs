/*
 * A list of per-device configurations that also meets the add-only collection interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class ActivityDeviceLogicConfigurationCollection : List<IActivityDeviceLogicConfiguration>, IActivityDeviceLogicConfigurationCollection
{
}
