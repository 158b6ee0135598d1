/*
 * Password history operations for a user: checking a new password, getting or checking expiration
 * data, and validating expiration by user id.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordHistoryHandler
    {
        bool Validate(IBaseAdlUser user, string newPassword);
        IPasswordPolicyExpirationDataForUser GetPasswordExpirationForUser(IBaseAdlUser user);
        IPasswordPolicyExpirationDataForUser CheckPasswordExpiration(IBaseAdlUser user);
        void ValidatePasswordExpiration(int userId);
    }
}
