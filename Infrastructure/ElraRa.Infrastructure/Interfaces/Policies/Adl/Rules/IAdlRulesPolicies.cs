/*
 * A collection of rules policies that exposes only adding one.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicies
    {
        void AddPolicy(IAdlRulesPolicy policy);
    }
}
