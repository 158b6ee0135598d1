using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.Alerts;


public interface INotificationParameter
{
    /// <summary>
    /// Key is the value that AlertAttributeCollection deduplicates on.
    /// </summary>
    AlertAttributeTypeEnum Key { get; set; }
    string Value { get; set; }
}
