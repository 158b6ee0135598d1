/*
 * Reads a vendor's configuration policies: its password policy, a user's password history, its
 * user-count limits per service package, and its rules policy. The rules policy takes a list of
 * service packages to filter by, and that list defaults to null.
 */
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

namespace ElraRa.Infrastructure.Interfaces.Policies
{
    public interface IConfigurationPoliciesDataAccess
    {
        IPasswordPolicy GetPasswordPolicyForVendor(int vendorId);
        IPasswordHistory GetPasswordHistory(IBaseAdlUser user);
        List<IVendorConfigurationUsersLimitation> GetUserPoliciesForVendor(int vendorId);
        IAdlRulesPolicyForVendor GetRulesPolicyForVendor(int vendorId, List<string> servicePackageFilter = null);
    }
}
