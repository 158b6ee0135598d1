/*
 * Lockout settings: the number of failed logins allowed and the lock time in minutes.
 */
namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicyLockingParameters
    {
        int UserLockTimeInMinutes { get; set; }
        int MaximumFailedLogins { get; set; }
    }
}
