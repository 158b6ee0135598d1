/*
 * Global limits of a rules policy: the most rules and the most periods, plus maximum values for
 * each definition type, kept separately for rules and periods. Both maps are get-only.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public class AdlRulesPolicyGlobal : IAdlRulesPolicyGlobal
    {
        public int MaxNumberOfRules { get; set; }
        public int MaxNumberOfPeriods { get; set; }
        public IDictionary<AdlRuleDefinitionTypeEnum, int> MaxValueRuleDefinitionType { get; } = new Dictionary<AdlRuleDefinitionTypeEnum, int>();
        public IDictionary<AdlRuleDefinitionTypeEnum, int> MaxValuePeriodDefinitionType { get; } = new Dictionary<AdlRuleDefinitionTypeEnum, int>();
    }
}
