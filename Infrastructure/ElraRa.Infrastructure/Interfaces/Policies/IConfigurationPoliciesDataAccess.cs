using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Policies
{
    public interface IConfigurationPoliciesDataAccess
    {
        IPasswordPolicy GetPasswordPolicyForVendor(int vendorId);
        IPasswordHistory GetPasswordHistory(IBaseAdlUser user);
    }
}
