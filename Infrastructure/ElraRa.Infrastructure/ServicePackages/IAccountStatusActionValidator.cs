/*
 * Two checks: whether a session user is authorized, and whether an alert message should be
 * notified.
 */
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IAccountStatusActionValidator
    {
        bool Authorize(IAdlSessionUser sessionUser);
        bool ShouldNotify(IAlertMsg message);
    }
}
