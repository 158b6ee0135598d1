/*
 * The days until a password expires, and the about-to-expire window in days.
 */
namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicyExpirationData
    {
        int PasswordExpirationDays { get; set; }
        int AboutToExpireDays { get; set; }
    }
}
