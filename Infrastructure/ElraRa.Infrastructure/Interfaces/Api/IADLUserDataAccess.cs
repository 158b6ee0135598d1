/*
 * Data-access contract for platform users. It covers lookup by id, name, email, device, panel or
 * reset token, and account membership through associate, disassociate and add-and-associate. It
 * also handles profile updates and archiving, and session tokens that are inserted for a user, a
 * device or a phone registration and later removed or deleted. Password reset and change, policy
 * acceptance, languages, a user's culture and a panel's user sensitivity complete it.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.Login;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Interfaces.PoliciesAcceptance;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using System.Globalization;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IADLUserDataAccess
    {
        /// <summary>
        /// There are two GetUser overloads, one by numeric id and one by user name; GetUserByEmail
        /// is a third lookup, by email.
        /// </summary>
        IBaseAdlUser GetUser(int userId);
        IBaseAdlUser GetUser(string userName);
        IBaseAdlUser GetUserByEmail(string email);
        /// <summary>
        /// The caregiver-type filter is optional and defaults to null, while the role filter must
        /// always be passed.
        /// </summary>
        IList<IBaseAdlUser> GetUsersForAccount(string accountIdentifier, int panelId, IEnumerable<AdlUserRolesEnum> userTypes, IEnumerable<CareGiverType> careGiverTypes = null);
        void MoveUserToArchive(int userId);
        void UpdatePatternLockedDate(int panelId);
        List<ILanguage> GetLanguages();
        void LogUserLogin(bool success, LoginApiLoggingDataDto loginLogData);
        /// <summary>
        /// tokensToKeep is optional and defaults to null.
        /// </summary>
        void RemoveTokensForUser(int userId, IEnumerable<string> tokensToKeep = null);
        /// <summary>
        /// Three overloads store a session token for a user, a device or a phone registration
        /// attempt. Only the user overload makes the external-party parameters optional.
        /// </summary>
        void InsertIntoUserSessionToken(IBaseAdlUser adlUser, SessionToken sessionToken, IExternalPartySessionTokenParameters externalPartySessionTokenParameters = null);
        void InsertIntoUserSessionToken(IDeviceAdl device, SessionToken sessionToken, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
        void InsertIntoUserSessionToken(IPhoneNumberRegistrationAttemptData phoneNumberRegistration, SessionToken sessionToken, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
        IAdlSessionUser GetCredentials(string token);
        List<int> GetUserIdByPanelId(int panelId);
        int? GetPatientIdByPanelId(int panelId);
        List<IBaseAdlUser> GetUsers(List<int> userIds);
        IBaseAdlUser GetResidentByDeviceId(int installationDeviceId);
        /// <summary>
        /// Unlike GetUsersForAccount, this takes an email prefix and a vendor id, and both the role
        /// filter and the caregiver filter are optional.
        /// </summary>
        IList<IUserResponse> GetUsersForAccountByEmail(string emailPrefix, int vendorId, IEnumerable<AdlUserRolesEnum> userTypes = null, IEnumerable<CareGiverType> careGiverTypes = null);
        IList<UserSettings> GetUsersSettingsForAccount(string accountIdentifier, int panelId, IEnumerable<AdlUserRolesEnum> userTypes, IEnumerable<CareGiverType> careGiverTypes);
        AlertPreferencesSettings GetResidentAlertSettings(string accountId);
        bool VerifyUniqueEmail(string email, int userId);
        bool UpdateUser(IBaseAdlUser adlUser);
        bool AddUser(IBaseAdlUser adlUser);
        void AssociateUser(bool isAdd, string accountIdentifier, int panelId, string userName, int userId, CareGiverType careGiverType, IAlertPreferences alertPreferences, ICommunicationMethods communicationMethods);
        void AddAndAssociateUser(int panelId, IBaseAdlUser adlUser, CareGiverType careGiverType, IAlertPreferences alertPreferences, ICommunicationMethods communicationMethods);
        void DisassociateUser(string accountIdentifier, int panelId, string userName, int userId);
        bool IsUserAssociatedWithPanel(int userId, int panelId);
        bool SetUserResetPasswordToken(IBaseAdlUser user, IUserResetPasswordToken token);
        IUserResetPasswordTokenWithUser GetUserByResetPasswordToken(string tempToken, string userName);
        /// <summary>
        /// passwordExpiredState is nullable, so null may be passed for it.
        /// </summary>
        void ChangeUserPassword(IBaseAdlUser user, string newPasswordEncrypted, IUserResetPasswordToken resetPasswordToken, UserPasswordExpiredStateEnum? passwordExpiredState);
        void AcceptPolicies(IPoliciesAcceptanceData policiesAcceptanceData);
        IPoliciesInvalidateDataResult InvalidatePolicies(IPoliciesInvalidateData policiesInvalidateData);
        IUserPoliciesAcceptanceHistoryRecords GetUserAcceptancePolicies(int userId, IPolicyAcceptanceDataAdditionalData policyAcceptanceDataAdditionalData);
        List<string> GetSessionToken(List<int> userIds);
        /// <summary>
        /// Returns an authentication provider type, not a success flag.
        /// </summary>
        AuthenticationProviderTypesEnum DeleteFromUserSessionToken(string token);
        /// <summary>
        /// Takes a patient id and returns a CultureInfo.
        /// </summary>
        CultureInfo GetUserLangugeInfo(int patientId);
        int GetPanelUserSensitivity(int panelId);
    }
}
