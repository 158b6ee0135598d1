namespace ElraRa.Infrastructure.Interfaces.Alerts;

public interface IExistingAlertAttributes
{
    /// <summary>
    /// Getter-only, so callers change the attributes inside the collection rather than replacing
    /// it.
    /// </summary>
    IAlertAttributeCollection AlertAttributes { get; }
    Guid AlertRawId { get; set; }
}
