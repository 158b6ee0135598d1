/*
 * Contract for a mobile application's push registration on a panel. It holds the owning user and
 * panel, the app and the device it runs on, the push type, token and notification version,
 * timestamps, and links to a device pairing and to push-run timing.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IMobileApplicationPushData
    {
        int Id { get; set; }
        int UserId { get; set; }
        int PanelId { get; set; }
        string ApplicationType { get; set; }
        string DeviceIdentifier { get; set; }
        string DeviceLabel { get; set; }
        string UserAgent { get; set; }
        string ApplicationVersion { get; set; }
        string DevicePlatform { get; set; }
        string DeviceVersion { get; set; }
        PushTypes PushType { get; set; }
        string PushToken { get; set; }
        string NotificationVersion { get; set; }
        DateTime CreatedUtc { get; set; }
        DateTime UpdatedUtc { get; set; }
        IDeviceMobilePairing MobilePairing { get; set; }
        IMobileApplicationPushDataTimingInfo PushTimingInfo { get; set; }
    }
}
