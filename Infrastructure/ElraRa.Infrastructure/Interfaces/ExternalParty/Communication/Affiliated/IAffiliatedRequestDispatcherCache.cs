/*
 * Looks up dispatchers: alarm dispatchers by configuration key or by account, and account
 * dispatchers by account.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public interface IAffiliatedRequestDispatcherCache
    {
        IAffiliatedRequestDispatcherAlarm GetAlarmByConfigurationKey(string configurationKey);
        IAffiliatedRequestDispatcherAlarm GetAlarmByAccount(string account);
        IAffiliatedRequestDispatcherAccount GetAccountByAccount(string account);
    }
}
