/*
 * An add-only collection of bathroom and restroom room pairs.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IPanelCombinedInstalltionCollection
{
    void Add(IPanelCombinedInstalltion item);
}
