/*
 * Mutable implementation of IMobileApplicationPushData with auto-properties only, so it applies no
 * validation and every value, including CreatedUtc and UpdatedUtc, is whatever the caller or data
 * layer assigns.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class MobileApplicationPushData : IMobileApplicationPushData
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int PanelId { get; set; }
        public string ApplicationType { get; set; }
        public string DeviceIdentifier { get; set; }
        public string DeviceLabel { get; set; }
        public string UserAgent { get; set; }
        public string ApplicationVersion { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }
        public PushTypes PushType { get; set; }
        public string PushToken { get; set; }
        public string NotificationVersion { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        /// <summary>
        /// MobilePairing and PushTimingInfo start as null, so dereferencing them before they are
        /// assigned throws NullReferenceException.
        /// </summary>
        public IDeviceMobilePairing MobilePairing { get; set; }
        public IMobileApplicationPushDataTimingInfo PushTimingInfo { get; set; }
    }
}
