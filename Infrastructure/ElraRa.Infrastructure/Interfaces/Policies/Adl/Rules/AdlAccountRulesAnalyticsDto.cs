/*
 * Panel rules in the flat shape GetRulesForOldAnalytics returns. Both lists start empty, so
 * callers can add to them at once.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlAccountRulesAnalyticsDto
{
    public int PanelId { get; set; }

    public int ConfigSetId { get; set; }

    public List<AdlAccountRulesAnalyticsPeriodDto> Periods { get; set; } = new();

    public List<AdlAccountRulesAnalyticsRuleDto> Rules { get; set; } = new();
}
