/*
 * Declares the partner operations, each of which reports its outcome as a bool. Alarms are
 * addressed by a configuration key with an account, a body and an isHb flag, while account
 * operations take the account text or a parameters object for phone updates and account creation.
 */
using ElraRa.Infrastructure.Communication.Affiliated;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    /// <summary>
    /// Alarm, heartbeat and account calls to the affiliated partner.
    /// </summary>
    public interface IAffiliatedHandler
    {
        bool SendAffiliatedAlarmApi(string configurationKey, string account, string bodyData, bool isHb);
        bool UpdateMobilePhoneNumber(AffiliatedMobilePhoneNumberHandlerRequestParameters affiliatedHandlerRequestParameters);
        bool IsAccountExist(string account);
        bool RemoveAccount(string account);
        bool ActivateAccount(string account);
        bool AccountCreate(AffiliatedAccountCreateRequestParameters parameters);
    }
}
