/*
 * A list of matched panels with a separate result count.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelsDetailsSearchResult
    {
        int ResultCount { get; set; }
        List<IPanelsDetailsSearchResultPanelData> Panels { get; set; }
    }
}
