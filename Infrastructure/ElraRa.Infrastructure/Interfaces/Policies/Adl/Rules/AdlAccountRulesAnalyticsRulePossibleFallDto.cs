/*
 * An analytics rule that adds a duration value.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlAccountRulesAnalyticsRulePossibleFallDto : AdlAccountRulesAnalyticsRuleDto
{
    public int DurationValue { get; set; }
}
