/*
 * Wraps the list of validation results; the list starts out null.
 */
namespace ElraRa.Infrastructure.Entites.Alerts;

public class CloseEventsFilterValidatorResults
{
    public List<CloseEventsFilterValidatorResult> CloseEventsFilterValidatorResultList { get; set; }
}
