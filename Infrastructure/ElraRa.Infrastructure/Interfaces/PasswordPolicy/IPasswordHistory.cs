/*
 * Binds a user to a password policy and that user's stored password generations. Validate answers
 * whether a new password repeats an old one, and two calls return the user's expiration data.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordHistory
    {
        IBaseAdlUser User { get; set; }
        IPasswordPolicy PasswordPolicy { get; set; }
        IPasswordHistoryGenerations PasswordGenerations { get; set; }
        PasswordHistoryValidationResponseCodes Validate(string newPassword);
        IPasswordPolicyExpirationDataForUser GetPasswordExpirationForUser();
        IPasswordPolicyExpirationDataForUser ValidatePasswordExpirationForUser();
    }
}
