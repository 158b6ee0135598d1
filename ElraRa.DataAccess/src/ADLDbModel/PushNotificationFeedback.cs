/*
 * Push notification feedback, keyed by a GUID, holding push type, app type, token and device
 * identifiers.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PushNotificationFeedback
{
    public Guid Id { get; set; }

    public string PushType { get; set; }

    public string ApplicationType { get; set; }

    public string PushToken { get; set; }

    public string MobileDeviceId { get; set; }

    public string DeviceIdentifier { get; set; }

    public string DeviceSerial { get; set; }

    /// <summary>
    /// Panel and user are optional, each recorded both by id and by account or name text.
    /// </summary>
    public int? PanelId { get; set; }

    public string PanelAccount { get; set; }

    public int? UserId { get; set; }

    public string UserName { get; set; }

    /// <summary>
    /// Free-form extra data as a string, with a required creation time after it.
    /// </summary>
    public string AdditionalData { get; set; }

    public DateTime CreatedUtc { get; set; }
}
