/*
 * A panel id with the UTC time it went offline, null when there is none.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelNotifiedState
    {
        int PanelId { get; set; }
        DateTime? OfflineStateUtcTime { get; set; }
    }
}
