namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>A vendor's rules policies, one per service package.</summary>
    public class AdlRulesPolicies : List<IAdlRulesPolicy>, IAdlRulesPolicies
    {
        public void AddPolicy(IAdlRulesPolicy policy)
        {
            Add(policy);
        }
    }
}
