// ReSharper disable ConvertTypeCheckPatternToNullCheck


using LORRITOR.Zeus.Core.Model;

using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// Checks external-party logins and issues session tokens for them, using the token generator
    /// and data access of the inherited credentials validator. ValidateExternalParty runs the null
    /// check before the login-allowed check, so a missing user is rejected before
    /// IsUserLoginAllowed sees it. Both checks throw ExternalPartyAuthenticationException with the
    /// same message and ExternalPartyLoginFailed code. Each HandleSuccessLogin overload generates a
    /// token for a user, device or phone-number registration attempt, stores it with the given
    /// session parameters and returns it.
    /// </summary>
    public class ExternalPartyCredentialsValidator : ADLCredentialsValidator, IExternalPartyCredentialsValidator
    {
        public ExternalPartyCredentialsValidator(ISecurityTokenHandler tokenGenerator,
            IADLUserDataAccess adlUserDataAccess,
            IPasswordHistoryHandler passwordHistoryHandler,
            IPasswordPolicyHandler passwordPolicyHandler)
            : base(tokenGenerator, adlUserDataAccess, passwordHistoryHandler, passwordPolicyHandler)
        {
        }

        public void ValidateExternalParty(IBaseAdlUser user)
        {
            ValidateUserExists(user);
            // This must run second, because it does no null check of its own.
            ValidateLoginAllowed(user);
        }

        /// <summary>
        /// Only null fails here; any non-null user passes, whatever its state.
        /// </summary>
        public void ValidateUserExists(IBaseAdlUser user)
        {
            if (user == null)
            {
                var exception = new ExternalPartyAuthenticationException("Invalid user");
                exception.Response = ResponseCode.ExternalPartyLoginFailed;
                throw exception;
            }
        }

        public void ValidateLoginAllowed(IBaseAdlUser user)
        {
            // A false result raises the same failure as a missing user, so a caller can't tell
            // which check rejected the login.
            if (!IsUserLoginAllowed(user))
            {
                var exception = new ExternalPartyAuthenticationException("Invalid user");
                exception.Response = ResponseCode.ExternalPartyLoginFailed;
                throw exception;
            }
        }

        public SessionToken HandleSuccessLogin(IBaseAdlUser user, IExternalPartySessionTokenParameters externalPartySessionTokenParameters)
        {
            var token = HandleGenerateToken(user);

            // The token is stored before it is returned, so if this insert throws, the caller
            // never receives an unrecorded token.
            AdlUserDataAccess.InsertIntoUserSessionToken(user, token, externalPartySessionTokenParameters);

            return token;
        }

        public SessionToken HandleSuccessLogin(IDeviceAdl device, IExternalPartySessionTokenParameters externalPartySessionTokenParameters)
        {
            // Same generate-store-return sequence as the user overload, keyed by device.
            var token = HandleGenerateToken(device);

            AdlUserDataAccess.InsertIntoUserSessionToken(device, token, externalPartySessionTokenParameters);

            return token;
        }

        public SessionToken HandleSuccessLogin(IPhoneNumberRegistrationAttemptData phoneNumberRegistration, IExternalPartySessionTokenParameters externalPartySessionTokenParameters)
        {
            // Same sequence again, for a phone-number registration attempt that may not yet be a
            // user.
            var token = HandleGenerateToken(phoneNumberRegistration);

            AdlUserDataAccess.InsertIntoUserSessionToken(phoneNumberRegistration, token, externalPartySessionTokenParameters);

            return token;
        }
    }
}
