using System.Collections.Generic;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.Login;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IADLUserDataAccess
    {
        IBaseAdlUser GetUser(int userId);
        IBaseAdlUser GetUser(string userName);
        IBaseAdlUser GetUserByEmail(string email);
        IList<IBaseAdlUser> GetUsersForAccount(string accountIdentifier, int panelId, IEnumerable<AdlUserRolesEnum> userTypes, IEnumerable<CareGiverType> careGiverTypes = null);
        void MoveUserToArchive(int userId);
        void UpdatePatternLockedDate(int panelId);
        List<ILanguage> GetLanguages();
        void LogUserLogin(bool success, LoginApiLoggingDataDto loginLogData);
        void RemoveTokensForUser(int userId, IEnumerable<string> tokensToKeep = null);
        void InsertIntoUserSessionToken(IBaseAdlUser adlUser, SessionToken sessionToken, IExternalPartySessionTokenParameters externalPartySessionTokenParameters = null);
        void InsertIntoUserSessionToken(IDeviceAdl device, SessionToken sessionToken, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
        void InsertIntoUserSessionToken(IPhoneNumberRegistrationAttemptData phoneNumberRegistration, SessionToken sessionToken, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
        IAdlSessionUser GetCredentials(string token);
    }
}
