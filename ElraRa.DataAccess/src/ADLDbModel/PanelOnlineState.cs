/*
 * A panel's last online-state update in UTC, and its offline alert time if one was sent.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelOnlineState
{
    public int PanelId { get; set; }

    public DateTime UpdatedUTC { get; set; }

    public DateTime? OfflineAlertSentUtc { get; set; }
}
