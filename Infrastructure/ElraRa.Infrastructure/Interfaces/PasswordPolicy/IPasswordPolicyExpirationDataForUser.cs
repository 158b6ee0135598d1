/*
 * A user's expiration view: the policy's expiration and about-to-expire days, the user's current
 * expiration days, and the expired state, both stored and computed.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicyExpirationDataForUser
    {
        int PasswordExpirationDays { get; set; }
        int AboutToExpireDays { get; set; }
        int CurrentPasswordExpirationDays { get; set; }
        UserPasswordExpiredStateEnum PasswordExpiredStateByUser { get; set; }
        UserPasswordExpiredStateEnum GetPasswordExpiredState();
        bool IsExpired();
    }
}
