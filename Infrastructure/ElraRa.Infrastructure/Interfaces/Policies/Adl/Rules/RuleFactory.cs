using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class RuleFactory : IRuleFactory
{
    /// <summary>A new rule of the given type under the given definition type.</summary>
    public IAdlRuleBase CreateRule(AdlRuleTypeEnum ruleType, AdlRuleDefinitionTypeEnum definitionType)
    {
        return new AdlRule(ruleType) { RuleDefinitionType = definitionType };
    }
}
