/*
 * Pairs an alert raw id with an attribute collection that starts empty and can't be replaced.
 */
namespace ElraRa.Infrastructure.Interfaces.Alerts
{
    public class ExistingAlertAttributes : IExistingAlertAttributes
    {
        public IAlertAttributeCollection AlertAttributes { get; } = new AlertAttributeCollection();
        public Guid AlertRawId { get; set; }
    }
}
