/*
 * Notification state for one device event, with a UTC update time, an optional sequence, the
 * original message and a status string.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelDeviceNotificationState
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public int EventId { get; set; }

    public DateTime UpdatedUTC { get; set; }

    public long? Sequence { get; set; }

    public string OriginalMessage { get; set; }

    /// <summary>
    /// Null until an alert send time is recorded.
    /// </summary>
    public DateTime? AlertSentUtc { get; set; }

    public string Status { get; set; }

    public virtual InstallationTbl InstallationTbl { get; set; }
}
