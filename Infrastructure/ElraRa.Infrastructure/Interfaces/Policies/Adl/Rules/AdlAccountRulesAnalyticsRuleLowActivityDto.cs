/*
 * An analytics rule that adds a number-of-detections value.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlAccountRulesAnalyticsRuleLowActivityDto : AdlAccountRulesAnalyticsRuleDto
{
    public int NumOfDetectionsValue { get; set; }
}
