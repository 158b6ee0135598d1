using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IAccountStatusActionValidator
    {
        bool Authorize(IAdlSessionUser sessionUser);
    }
}
