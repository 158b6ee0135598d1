/*
 * A bulk of panels given by its count and its start and end panel ids.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelListBulkGroup
    {
        int PanelsCount { get; set; }
        int StartPanelId { get; set; }
        int EndPanelId { get; set; }
    }
}
