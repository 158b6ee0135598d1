/*
 * Contract for an enumerable set of notification parameters that are added or replaced one at a
 * time.
 */
namespace ElraRa.Infrastructure.Interfaces.Alerts;

public interface IAlertAttributeCollection : IEnumerable<INotificationParameter>
{
    void AddOrUpdateAttribute(INotificationParameter attribute);
}
