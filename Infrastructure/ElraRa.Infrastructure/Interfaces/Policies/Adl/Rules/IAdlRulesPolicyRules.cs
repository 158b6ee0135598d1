/*
 * Exposes the list of rule limits that make up a rules policy.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyRules
    {
        IList<IAdlRulesLimitBase> RulesLimitations { get; }
    }
}
