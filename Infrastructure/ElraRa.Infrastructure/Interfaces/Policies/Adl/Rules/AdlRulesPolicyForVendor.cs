/*
 * Ties a vendor id to its policies list, which is created with the instance and is get-only.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public class AdlRulesPolicyForVendor : IAdlRulesPolicyForVendor
    {
        public int VendorId { get; set; }
        public IAdlRulesPolicies AdlRulesPolicies { get; } = new AdlRulesPolicies();
    }
}
