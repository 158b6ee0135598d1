using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordPolicyHandler
    {
        IPasswordPolicy GetPolicy(IBaseAdlUser user);
    }
}
