/*
 * Looks up the password policy that applies, by panel id, e-mail or user, and validates a new
 * password against it. Depending on the overload, the result is a response code or a bool.
 */
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicyHandler
    {
        IPasswordPolicy GetPolicy(int panelId);
        IPasswordPolicy GetPolicy(string email);
        ResponseCode Validate(int panelId, string newPassword);
        ResponseCode Validate(string email, string newPassword);
        IPasswordPolicy GetPolicy(IBaseAdlUser user);
        bool Validate(IBaseAdlUser user, string newPassword);
    }
}
