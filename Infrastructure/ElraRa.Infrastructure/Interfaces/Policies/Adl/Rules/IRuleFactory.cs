/*
 * The contract for building an ADL rule from a rule type and a definition type.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;


public interface IRuleFactory
{
    IAdlRuleBase CreateRule(AdlRuleTypeEnum ruleType, AdlRuleDefinitionTypeEnum definitionType);
}
