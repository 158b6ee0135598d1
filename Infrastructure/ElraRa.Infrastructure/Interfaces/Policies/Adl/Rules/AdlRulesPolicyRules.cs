/*
 * Holds a policy's rule limits in a list created with each instance.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public class AdlRulesPolicyRules : IAdlRulesPolicyRules
    {
        public IList<IAdlRulesLimitBase> RulesLimitations { get; } = new List<IAdlRulesLimitBase>();
    }
}
