/*
 * Plain implementation of IPanelNotifiedState; the offline time stays null until set.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelNotifiedState : IPanelNotifiedState
    {
        public int PanelId { get; set; }
        public DateTime? OfflineStateUtcTime { get; set; }
    }
}
