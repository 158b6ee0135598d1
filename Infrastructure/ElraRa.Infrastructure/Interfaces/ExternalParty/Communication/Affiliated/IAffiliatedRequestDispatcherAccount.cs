/*
 * Account dispatcher: GetAccount returns text, SetAccount takes the account and its phones, and
 * the activate, delete, deactivate and create operations report success as a bool.
 */
using ElraRa.Infrastructure.Communication.Affiliated;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public interface IAffiliatedRequestDispatcherAccount : IAffiliatedRequestDispatcher
    {
        string GetAccount(string account);
        bool SetAccount(string account, string phones);
        bool ActivateAccount(string account);
        bool DeleteAccount(string account);
        bool DeactivateAccount(string account);
        bool AccountCreate(AffiliatedAccountCreateRequestParameters accountCreateRequestParameters);
    }
}
