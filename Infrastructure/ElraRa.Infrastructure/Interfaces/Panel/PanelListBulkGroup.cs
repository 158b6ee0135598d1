/*
 * Plain implementation of IPanelListBulkGroup: panel count and start and end panel ids.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelListBulkGroup : IPanelListBulkGroup
    {
        public int PanelsCount { get; set; }
        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
    }
}
