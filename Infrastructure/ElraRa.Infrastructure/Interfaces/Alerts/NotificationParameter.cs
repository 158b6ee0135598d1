using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.Alerts
{
    /// <summary>
    /// Plain property holder; Key decides which stored attribute an add replaces.
    /// </summary>
    public class NotificationParameter : INotificationParameter
    {
        public AlertAttributeTypeEnum Key { get; set; }
        public string Value { get; set; }
    }
}
