/*
 * Checks a user name and password for a non-resident ADL user and, if they pass, issues and stores
 * a session token. ValidateCredentials looks the user up, checks the encrypted password and the
 * role, then asks the password history handler whether the password has expired. A token is
 * generated and inserted into the session token table only when the password has not expired.
 * Every outcome ends in a CredentialsValidationResult whose fields fall back to zero or empty
 * values when there is no user or no token.
 */
using System;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities;

namespace BL.Credentials;

public class ADLCredentialsValidator : ICredentialsValidator
{
    protected readonly ElraRa.Infrastructure.Logging.Logger Logger = new ElraRa.Infrastructure.Logging.Logger(typeof(CredentialsValidatorBase), ElraRaLogicalUnit.Credentials);
    private readonly ISecurityTokenHandler _tokenGenerator;
    protected readonly IADLUserDataAccess AdlUserDataAccess;
    private readonly IPasswordHistoryHandler _passwordHistoryHandler;
    private readonly IPasswordPolicyHandler _passwordPolicyHandler;
    public ADLCredentialsValidator(ISecurityTokenHandler tokenGenerator, IADLUserDataAccess adlUserDataAccess, IPasswordHistoryHandler passwordHistoryHandler, IPasswordPolicyHandler passwordPolicyHandler)
    {
        _tokenGenerator = tokenGenerator;
        AdlUserDataAccess = adlUserDataAccess;
        _passwordHistoryHandler = passwordHistoryHandler;
        _passwordPolicyHandler = passwordPolicyHandler;
    }

    private void InsertIntoUserSessionTokenTable(IBaseAdlUser adlUser, SessionToken sessionToken)
    {
        AdlUserDataAccess.InsertIntoUserSessionToken(adlUser, sessionToken);
    }

    public CredentialsValidationResult ValidateCredentials(string userName, string password, int? panelId, CredentialsValidationInput inputParameters)
    {
        var responseCode = ResponseCode.Success;
        SessionToken sessionToken = null;
        IPasswordPolicyExpirationDataForUser passwordExpirationData = null;
        IPasswordPolicy passwordPolicy = null;
        // The cast gives null both for an unknown name and for a user of another kind, so both
        // cases report InvalidUserName.
        var nonResidentAdlUser = AdlUserDataAccess.GetUser(userName) as INonResidentAdlUser;
        UserPasswordExpiredStateEnum passwordExpiredState = default;

        if (nonResidentAdlUser == null)
        {
            responseCode = ResponseCode.InvalidUserName;
        }
        else
        {
            responseCode = HandleNonResidentAdlUserLogin(password, nonResidentAdlUser);
            if (responseCode == ResponseCode.Success)
            {
                passwordExpirationData = CheckPasswordExpiration(nonResidentAdlUser);
                // An expired password gets no token. The result carries the policy and the expired
                // state instead, with PasswordExpired as the response.
                if (passwordExpirationData.IsExpired())
                {
                    responseCode = ResponseCode.PasswordExpired;
                    passwordPolicy = _passwordPolicyHandler.GetPolicy(nonResidentAdlUser);
                    passwordExpiredState = passwordExpirationData.GetPasswordExpiredState();
                }
                else
                    sessionToken = HandleSuccessLoginActions(nonResidentAdlUser);
            }
        }

        // Response and OriginalResponse both start as the same code.
        var result = BuildCredentialsValidationResult(responseCode);
        // With no user, UserId and Role become 0 and Token becomes an empty string rather than
        // null.
        result.UserId = nonResidentAdlUser?.UserId ?? 0;
        result.Role = (int?)nonResidentAdlUser?.Role ?? 0;
        result.Token = sessionToken?.Token ?? String.Empty;
        result.PasswordPolicyExpirationDataForUser = passwordExpirationData;
        result.PasswordPolicy = passwordPolicy;
        result.PasswordExpiredState = passwordExpiredState;
        return result;
    }

    private ResponseCode HandleNonResidentAdlUserLogin(string password, INonResidentAdlUser adlUser)
    {
        var responseCode = ResponseCode.Success;

        // The supplied password is encrypted and compared with the stored value, ignoring case.
        if (!_tokenGenerator.EncryptPassword(password).Equals(adlUser.Password, StringComparison.CurrentCultureIgnoreCase))
        {
            responseCode = ResponseCode.InvalidPassword;
        }

        // The role check runs even after a password failure and overwrites that code. A wrong
        // password from a user whose role is refused therefore reports
        // UserWasNotProperlyAuthenticatedInErm, not InvalidPassword.
        if (!IsUserLoginAllowed(adlUser))
        {
            responseCode = ResponseCode.UserWasNotProperlyAuthenticatedInErm;
        }

        return responseCode;
    }

    private IPasswordPolicyExpirationDataForUser CheckPasswordExpiration(IBaseAdlUser adlUser)
    {
        return _passwordHistoryHandler.CheckPasswordExpiration(adlUser);
    }

    private SessionToken HandleSuccessLoginActions(INonResidentAdlUser adlUser)
    {
        var sessionToken = HandleGenerateToken(adlUser);
        // The token is persisted before it is handed back, so a failed insert means no token is
        // returned.
        InsertIntoUserSessionTokenTable(adlUser, sessionToken);
        return sessionToken;
    }

    private CredentialsValidationResult BuildCredentialsValidationResult(ResponseCode responseCode)
    {
        return new CredentialsValidationResult()
        {
            Response = responseCode,
            OriginalResponse = responseCode,
        };
    }

    protected SessionToken HandleGenerateToken(IBaseAdlUser adlUser)
    {
        return _tokenGenerator.HandleGenerateToken(adlUser);
    }

    protected SessionToken HandleGenerateToken(IDeviceAdl device)
    {
        return _tokenGenerator.HandleGenerateToken(device);
    }

    protected SessionToken HandleGenerateToken(IPhoneNumberRegistrationAttemptData phoneNumberRegistration)
    {
        return _tokenGenerator.HandleGenerateToken(phoneNumberRegistration);
    }

    protected bool IsUserLoginAllowed(IBaseAdlUser user)
    {
        // Only Admin and User may log in; any other role value is refused.
        return user.Role is AdlUserRolesEnum.Admin or AdlUserRolesEnum.User;
    }
}
