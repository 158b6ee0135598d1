/*
 * Account operations done on behalf of a session user: listing accounts with their status,
 * fetching one account by number, setting the resident time zone, updating account information and
 * the emergency-phone permission, and deleting an account.
 */
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAdlAccountHandler
    {
        /// <summary>
        /// Results are grouped in a dictionary under string keys, each holding a list of accounts
        /// with status.
        /// </summary>
        IDictionary<string, IList<IInstallationAccountWithStatus>> GetAccounts(IAdlSessionUser user, IEnumerable<CareGiverType> careGiverTypes);
        IInstallationAccount GetUserAccount(string accountNumber);
        void SetResidentTimeZone(IAdlSessionUser user, string accountNumber, string timeZone);
        void UpdateAccountInformation(IAdlSessionUser user, IInstallationAccount account, PanelSupportedFeaturesDto supportedFeatures, IBaseAdlUser loggedUser);
        void UpdateAccountEmergencyPhoneModifications(string panelAccount, bool allowEmergencyPhoneModifications);
        /// <summary>
        /// Returns a ResponseCode for the outcome.
        /// </summary>
        ResponseCode DeleteAccount(string account, int vendor);
    }
}
