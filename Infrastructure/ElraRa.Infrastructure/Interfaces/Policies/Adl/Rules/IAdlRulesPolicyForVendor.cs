/*
 * A vendor id together with its get-only collection of rules policies.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyForVendor
    {
        int VendorId { get; set; }
        IAdlRulesPolicies AdlRulesPolicies { get; }
    }
}
