/*
 * A rules-policy limit that gives one rule type a numeric Value; it is kept in a policy's
 * RulesLimitations list.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public class AdlRulesLimitSpeciifcRuleQuantity : AdlRulesLimitBase, IAdlRulesLimitSpeciifcRuleQuantity
    {
        public AdlRuleTypeEnum RuleType { get; set; }
        public int Value { get; set; }
    }
}
