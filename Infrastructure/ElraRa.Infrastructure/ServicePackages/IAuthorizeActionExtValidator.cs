/*
 * A single check that returns whether a session user is authorized.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IAuthorizeActionExtValidator
    {
        bool Authorize(IAdlSessionUser sessionUser);
    }
}
