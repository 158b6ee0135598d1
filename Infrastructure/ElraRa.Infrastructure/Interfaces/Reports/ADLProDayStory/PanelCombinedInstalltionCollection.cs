namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

/// <summary>A panel's bathroom and restroom pairs, in the order they were added.</summary>
public class PanelCombinedInstalltionCollection : List<IPanelCombinedInstalltion>, IPanelCombinedInstalltionCollection
{
}
