/*
 * A rules-policy limit that pairs one rule type with an integer Value.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesLimitSpeciifcRuleQuantity : IAdlRulesLimitBase
    {
        AdlRuleTypeEnum RuleType { get; set; }
        int Value { get; set; }
    }
}
