using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordHistoryHandler
    {
        IPasswordPolicyExpirationDataForUser CheckPasswordExpiration(IBaseAdlUser user);
    }
}
