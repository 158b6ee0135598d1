/*
 * A named password policy that joins the history, lockout and expiration settings with length
 * bounds and a minimum number of character groups. Validate checks a new password against it.
 */
namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicy : IPasswordHistoryPolicy, IPasswordPolicyLockingParameters, IPasswordPolicyExpirationData
    {
        string Name { get; set; }
        int PasswordMinimumLength { get; set; }
        int PasswordMaximumLength { get; set; }
        int CharGroupsMinimum { get; set; }
        PasswordPolicyValidationResponseCodes Validate(string newPassword);
    }
}
