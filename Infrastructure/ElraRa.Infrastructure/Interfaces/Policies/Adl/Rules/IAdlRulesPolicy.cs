/*
 * A service package's rules policy: global limits, rule limits, and a Clone call.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicy
    {
        string ServicePackageCode { get; set; }
        IAdlRulesPolicyGlobal Global { get; }
        IAdlRulesPolicyRules Rules { get; }
        IAdlRulesPolicy Clone();
    }
}
