using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAdlAccountHandler
    {
        IDictionary<string, IList<IInstallationAccountWithStatus>> GetAccounts(IAdlSessionUser user, IEnumerable<CareGiverType> careGiverTypes);
        IInstallationAccount GetUserAccount(string accountNumber);
    }
}
