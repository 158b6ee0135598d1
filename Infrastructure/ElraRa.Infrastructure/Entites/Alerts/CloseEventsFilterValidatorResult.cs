/*
 * One validation finding: its category, a message and name-value parameters.
 */
namespace ElraRa.Infrastructure.Entites.Alerts;

public class CloseEventsFilterValidatorResult
{
    public CloseEventValidationCategoryEnum ValidationCategory { get; set; }

    public string Message { get; set; }

    public List<KeyValuePair<string, string>> Parameters { get; set; }
}
