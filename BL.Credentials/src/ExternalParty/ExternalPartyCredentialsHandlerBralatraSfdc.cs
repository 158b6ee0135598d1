/*
 * Authenticates users against the Bralatra Sfdc external service and changes their passwords
 * there. Authenticate builds a login request from the cached service token and configured URLs,
 * sends it through SendRequestInternal, which retries once with a refreshed token, and turns the
 * reply into a local session token plus the user's installation accounts. ChangePassword first
 * re-runs Authenticate with the current password, then sends a reset request for the external user
 * id kept in the session. Service errors become exceptions carrying response codes, and CanHandle
 * selects this handler by the session's authentication provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;
using ElraRa.Infrastructure.Interfaces.ExternalParty;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

#pragma warning disable 1591 // Disable as the Summary's are not relevant for the Class constructors and Destructors

namespace BL.Credentials.ExternalParty
{
    [Log(AttributeExclude = true)]
    public class ExternalPartyCredentialsHandlerBralatraSfdc : IExternalPartyCredentialsHandlerBralatraSfdc
    {
        /// <summary>
        /// Written to only when a password change fails or the service reports a reset error.
        /// </summary>
        private readonly Logger _logger = new Logger(typeof(ExternalPartyCredentialsHandlerBralatraSfdc), ElraRaLogicalUnit.Credentials);
        
        private readonly IExternalPartyRequestDispatcherBralatraSfdc _requestDispatcherBralatraSfdc;
        private readonly IExternalPartyAuthenticationCacheBralatraSfdc _authenticationCacheBralatraSfdc;
        private readonly IADLUserDataAccess _adlUserDataAccess;
        private readonly IExternalPartyCredentialsValidator _externalPartyCredentialsValidator;
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
    
        public ExternalPartyCredentialsHandlerBralatraSfdc(IExternalPartyRequestDispatcherBralatraSfdc requestDispatcherBralatraSfdc, 
            IExternalPartyAuthenticationCacheBralatraSfdc authenticationCacheBralatraSfdc, 
            IADLUserDataAccess adlUserDataAccess, 
            IExternalPartyCredentialsValidator externalPartyCredentialsValidator,
            IPanelsDataManagerAdl panelsDataManagerAdl)
        {
            _requestDispatcherBralatraSfdc = requestDispatcherBralatraSfdc;
            _authenticationCacheBralatraSfdc = authenticationCacheBralatraSfdc;
            _adlUserDataAccess = adlUserDataAccess;
            _externalPartyCredentialsValidator = externalPartyCredentialsValidator;
            _panelsDataManagerAdl = panelsDataManagerAdl;
        }

        /// <summary>
        /// Every exception raised while building, sending or interpreting the login, including
        /// those thrown by the response handlers, goes through GetExceptionResponse. Callers
        /// therefore see an ExternalPartyAuthenticationException with code ADLXXCOXCAU01.
        /// </summary>
        public ExternalPartyCredentialsHandlerOutputParametersBralatraSfdcDto Authenticate(ExternalPartyCredentialsHandlerInputParametersBralatraSfdcDto inputParameters)
        {
            try
            {
                var token = _authenticationCacheBralatraSfdc.GetToken();
                var configurationParameters = GetConfigurationParameters();
                var loginRequest = new BralatraSfdcServerRequestLogin()
                {
                    Url = configurationParameters.LoginUrl,
                    Token = token,
                    UserName = inputParameters.UserName,
                    Password = inputParameters.Password
                };

                loginRequest.Data = loginRequest.ToJsonRequestBody();
                var response = SendRequestInternal(loginRequest);
                var returnValue = HandleLoginResponse(response, configurationParameters);
                return returnValue;
            }
            catch (Exception exception)
            {
                throw GetExceptionResponse(exception);
            }
        }

        private ExternalPartyCredentialsHandlerOutputParametersBralatraSfdcDto HandleLoginResponse(BralatraSfdcServerResponseBase response, IExternalPartyBralatraSfdcConfigurationParameters configurationParameters)
        {
            // HandleLoginErrorResponse always throws, so its break is never reached. Only
            // LoginSuccess returns a value.
            switch (response.ResponseType)
            {
                case BralatraSfdcServerResponseTypesEnum.LoginError:
                    HandleLoginErrorResponse((BralatraSfdcServerLoginResponseError)response);
                    break;
                case BralatraSfdcServerResponseTypesEnum.LoginSuccess:
                    return HandleLoginSuccessResponse((BralatraSfdcServerLoginResponseSuccess)response);
            }

            // Reached for any response type other than the two login types. The message is the
            // general error description, or an empty string if the response is not a general
            // error.
            throw new ExternalPartyAuthenticationException(HandleGeneralErrorResponse(response))
            {
                Response = ResponseCode.ADLXXCOXCAU01
            };
        }

        /// <summary>
        /// Takes the details from AdditionalDetails for a BaseServerException and from the message
        /// otherwise, and keeps the original message. It throws the new exception itself, so it
        /// never returns.
        /// </summary>
        private ExternalPartyAuthenticationException GetExceptionResponse(Exception exception)
        {
            var serverException = exception as BaseServerException;
            var details = serverException != null ? serverException.AdditionalDetails : exception.Message;
            throw new ExternalPartyAuthenticationException(exception.Message)
            {
                AdditionalDetails = details,
                Response = ResponseCode.ADLXXCOXCAU01
            };
        }

        private void HandleLoginErrorResponse(BralatraSfdcServerLoginResponseError response)
        {
            throw new ExternalPartyAuthenticationException(response.Error)
            {
                AdditionalDetails = response.ErrorDescription,
                Response = ResponseCode.ADLXXCOXCAU01
            };
        }

        private ExternalPartyCredentialsHandlerOutputParametersBralatraSfdcDto HandleLoginSuccessResponse(BralatraSfdcServerLoginResponseSuccess externalPartyResponse)
        {
            // The user is found by the e-mail the service returns, not by the user name that was
            // sent.
            var user = _adlUserDataAccess.GetUserByEmail(externalPartyResponse.UserEmail);
            // Checks that the lookup found a user before its fields are read below.
            _externalPartyCredentialsValidator.ValidateUserExists(user);

            var externalPartySessionTokenParameters = GetExternalPartySessionTokenParameters(externalPartyResponse);
            // The external user id stored in these parameters is what ChangePassword later reads
            // back from the session.
            var sessionToken = _externalPartyCredentialsValidator.HandleSuccessLogin(user, externalPartySessionTokenParameters);

            // Roles other than CareGiver and Resident get an empty account list, not null.
            var accounts = new List<IInstallationAccount>();
            switch (user.Role)
            {
                case AdlUserRolesEnum.CareGiver:
                    // Returns accounts grouped by caregiver type; SelectMany flattens every group
                    // into one list. For example, groups of 2 and 3 accounts give 5 entries.
                    var userAccountsAsCareGiver = _panelsDataManagerAdl.GetUserAccounts(user.UserId, CareGiverTypeHelper.GetAllValues());
                    accounts.AddRange(userAccountsAsCareGiver.Values.SelectMany(account => account));
                    break;
                case AdlUserRolesEnum.Resident:
                    // A resident has at most one account, and a null result leaves the list empty.
                    var userAccountsAsResident = _panelsDataManagerAdl.GetResidentAccount(user.UserId);
                    if (userAccountsAsResident != null)
                    {
                        accounts.Add(userAccountsAsResident);
                    }

                    break;
            }
            
            return new ExternalPartyCredentialsHandlerOutputParametersBralatraSfdcDto()
            {
                Token = sessionToken.Token, IsPasswordAutoGenerated = externalPartyResponse.IsPasswordAutoGenerated, Accounts = accounts
            };
        }

        private IExternalPartySessionTokenParametersBralatraSfdc GetExternalPartySessionTokenParameters(BralatraSfdcServerLoginResponseSuccess externalPartyResponse)
        {
            // The parameters object comes from the IoC container, and only ExternalUserId is
            // filled here.
            var sessionTokenParameters = IocManager.Instance.Resolve<IExternalPartySessionTokenParametersBralatraSfdc>();
            sessionTokenParameters.ExternalUserId = externalPartyResponse.ExternalUserId;
            return sessionTokenParameters;
        }

        public IExternalPartyBralatraSfdcConfigurationParameters GetConfigurationParameters()
        {
            return _authenticationCacheBralatraSfdc.GetConfigurationParameters();
        }

        /// <summary>
        /// Verifies the current password by logging in again before the reset is sent, so a wrong
        /// current password fails as an authentication exception.
        /// </summary>
        public void ChangePassword(IAdlSessionUser sessionUser, string currentPassword, string newPassword)
        {
            BralatraSfdcServerResponseBase response = null;
            try
            {
                // The cast assumes the session was created by this provider, which is the
                // condition CanHandle tests.
                var sessionTokenParameters =
                    (IExternalPartySessionTokenParametersBralatraSfdc)sessionUser.ExternalPartySessionTokenParameters;
                var user = _adlUserDataAccess.GetUser(sessionUser.UserId);
                var credentials = new ExternalPartyCredentialsHandlerInputParametersBralatraSfdcDto()
                {
                    UserName = user.Email,
                    Password = currentPassword
                };

                // The login result is discarded. Only its success matters, and any failure throws
                // before the reset request is built.
                Authenticate(credentials);

                var token = _authenticationCacheBralatraSfdc.GetToken();
                var configurationParameters = GetConfigurationParameters();
                var request = new BralatraSfdcServerRequestResetPassword()
                {
                    Url = configurationParameters.ResetPasswordUrl,
                    Token = token,
                    UserId = sessionTokenParameters.ExternalUserId,
                    Password = newPassword
                };

                request.Data = request.ToJsonRequestBody();

                response = SendRequestInternal(request);
            }
            catch (Exception e)
            {
                // Logs and rethrows every failure before the response arrives, including the
                // authentication failure above.
                _logger.Error(e, "ChangePassword");
                throw;
            }

            // Runs outside the try, so exceptions thrown while reading the reset response are not
            // logged by the catch above.
            HandleResetPasswordResponse(response);
        }

        /// <summary>
        /// On an invalid-token reply, the cached token is invalidated, a new one is fetched and the
        /// request is sent again with isRetry set. A second invalid-token reply is returned
        /// unchanged, so there is at most one retry.
        /// </summary>
        private BralatraSfdcServerResponseBase SendRequestInternal(BralatraSfdcServerRequestBase request, bool isRetry = false)
        {
            var response = _requestDispatcherBralatraSfdc.SendRequest(request);
            if (response.ResponseType == BralatraSfdcServerResponseTypesEnum.UnauthorizedInvalidToken && !isRetry)
            {
                _authenticationCacheBralatraSfdc.InvalidateToken();
                request.Token = _authenticationCacheBralatraSfdc.GetToken();
                response = SendRequestInternal(request, true);
            }

            return response;
        }

        /// <summary>
        /// Returns an empty string for any response that is not a general error, so callers can
        /// tell "no error text" apart from a message.
        /// </summary>
        private string HandleGeneralErrorResponse(BralatraSfdcServerResponseBase response)
        {
            var generalResponse = response as BralatraSfdcServerResponseGeneralError;
            if (generalResponse != null)
            {
                return generalResponse.ErrorDescription;
            }

            return string.Empty;
        }

        private void HandleResetPasswordResponse(BralatraSfdcServerResponseBase response)
        {
            // A null response is reported as a generic server error.
            if (response == null)
            {
                throw new BaseServerException() { Response = ResponseCode.ADLXXGENERR };
            }
            switch (response.ResponseType)
            {
                // Logs the whole response and throws its Message under the generic error code.
                case BralatraSfdcServerResponseTypesEnum.ResetPasswordError:
                    _logger.ErrorWithoutException("HandleResetPasswordResponse", response.ToString());
                    throw new BaseServerException(((BralatraSfdcServerResetPasswordResponseError)response).Message)
                    {
                        Response = ResponseCode.ADLXXGENERR
                    };
            }
            // Any other response passes silently unless it is a general error with a non-empty
            // description. A passing response counts as a successful reset.
            var errorDescription = HandleGeneralErrorResponse(response);
            if (!string.IsNullOrEmpty(errorDescription))
            {
                throw new BaseServerException(errorDescription) { Response = ResponseCode.ADLXXGENERR };
            }
        }

        public bool CanHandle(IAdlSessionUser sessionUser)
        {
            // A null session user or missing token parameters means this handler does not apply.
            if (sessionUser?.ExternalPartySessionTokenParameters != null)
            {
                return sessionUser.ExternalPartySessionTokenParameters.AuthenticationProvider == AuthenticationProviderTypesEnum.BralatraSfdc;
            }

            return false;
        }
    }
}
#pragma warning restore 1591
