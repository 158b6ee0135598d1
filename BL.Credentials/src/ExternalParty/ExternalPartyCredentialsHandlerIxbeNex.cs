/*
 * Exchanges a code supplied by the caller for a local session token by calling the IxbeNex token
 * endpoint. Authenticate loads the IxbeNex settings from system parameters, builds a token request
 * from the code, sends it through the dispatcher, and lets HandleResponse branch on the response
 * type. On success the user is looked up by the email in the response and validated, then a
 * session token is created using the response's expiration; the result carries that token plus the
 * error and logout redirect URLs from the same settings. Any exception raised inside Authenticate
 * is turned into an ExternalPartyAuthenticationException with ExternalPartyAuthenticationFailed.
 * Settings are reloaded on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.SystemParameters;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// This class handles the login to the IxbeNex server.
    /// </summary>
    public class ExternalPartyCredentialsHandlerIxbeNex : IExternalPartyCredentialsHandlerIxbeNex
    {
        #region Constants

        /// <summary>
        /// Settings connection parameters - caller name.
        /// </summary>
        private const string SystemParametersCallerName = "IxbeNexAuthorizationParameters";

        #endregion

        #region Private members

        /// <summary>
        /// System parameters manager
        /// </summary>
        private readonly ISystemParametersManager _systemParametersManager;

        /// <summary>
        /// IxbeNex server request dispatcher
        /// </summary>
        private readonly IExternalPartyRequestDispatcherIxbeNex _requestDispatcher;

        /// <summary>
        /// ADL user data access.
        /// </summary>
        private readonly IADLUserDataAccess _adlUserDataAccess;

        /// <summary>
        /// External party credentials validator.
        /// </summary>
        private readonly IExternalPartyCredentialsValidator _externalPartyCredentialsValidator;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExternalPartyCredentialsHandlerIxbeNex(
            ISystemParametersManager systemParametersManager,
            IExternalPartyRequestDispatcherIxbeNex requestDispatcher,
            IADLUserDataAccess adlUserDataAccess,
            IExternalPartyCredentialsValidator externalPartyCredentialsValidator)
        {
            // Dependencies are stored as given; the handler keeps no other state, so every call
            // works only from what it loads itself.
            this._systemParametersManager = systemParametersManager;
            this._requestDispatcher = requestDispatcher;
            this._adlUserDataAccess = adlUserDataAccess;
            this._externalPartyCredentialsValidator = externalPartyCredentialsValidator;
        }

        #endregion

        #region IExternalPartyCredentialsHandlerIxbeNex methods

        /// <summary>
        /// Authenticating the user information against IxbeNex server.
        /// </summary>
        /// <param name="inputParameters">Input parameters: IxbeNex code</param>
        /// <returns>ADL locally imitated token</returns>
        public ExternalPartyCredentialsHandlerOutputParametersIxbeNexDto Authenticate(ExternalPartyCredentialsHandlerInputParametersIxbeNexDto inputParameters)
        {
            IExternalPartyIxbeNexConfigurationParameters ixbeNexParameters;
            IxbeNexServerRequestToken tokenRequest;
            IxbeNexServerResponseBase tokenResponse;

            try
            {
                // Loaded on each call, so a change to the stored parameters takes effect on the
                // next authentication.
                ixbeNexParameters = this.GetIxbeNexParameters();

                tokenRequest = new IxbeNexServerRequestToken();
                tokenRequest.Url = ixbeNexParameters.TokenAuthorizationUrl;
                // The configuration object builds the request body from the code; a null
                // inputParameters fails here and is wrapped by the catch below like any other
                // error.
                tokenRequest.Data = ixbeNexParameters.BuildTokenAuthorizationRequestBody(inputParameters.Code);

                // The dispatcher returns a base response whose ResponseType decides which handler
                // runs.
                tokenResponse = this._requestDispatcher.SendRequest(tokenRequest);

                return this.HandleResponse(tokenResponse, ixbeNexParameters);
            }
            catch (Exception exception)
            {
                // Exceptions that are already ExternalPartyAuthenticationException are wrapped
                // again: the old message becomes the new message and the old ToString becomes
                // AdditionalDetails.
                throw this.GetExceptionResponse(exception);
            }
        }

        /// <summary>
        /// Process response and provide ADL token if succeeded.
        /// </summary>
        /// <param name="response">IxbeNex Server response</param>
        /// <returns>ADL token</returns>
        private ExternalPartyCredentialsHandlerOutputParametersIxbeNexDto HandleResponse(IxbeNexServerResponseBase response, IExternalPartyIxbeNexConfigurationParameters ixbeNexConfigurationParameters)
        {
            // Error always ends in an exception from HandleTokenErrorResponse, so control never
            // reaches the break; Success returns; any other type falls through to the generic
            // exception below.
            switch (response.ResponseType)
            {
                case IxbeNexServerResponseTypesEnum.Error:
                    // The cast assumes the runtime type matches ResponseType; a mismatch raises
                    // InvalidCastException, which Authenticate then wraps.
                    this.HandleTokenErrorResponse((IxbeNexServerResponseError)response);
                    break;

                case IxbeNexServerResponseTypesEnum.Success:
                    // Reterive adl token:
                    return this.HandleTokenSuccessResponse((IxbeNexServerResponseSuccess)response, ixbeNexConfigurationParameters);
            }

            // Reached for any response type other than Error or Success, and carries no detail
            // from the server.
            throw new ExternalPartyAuthenticationException
            {
                Response = ResponseCode.ExternalPartyAuthenticationFailed
            };
        }

        /// <summary>
        /// Handle Succeeded Token Response.
        /// </summary>
        /// <param name="externalPartyResponse">External IxbeNex party response.</param>
        /// <returns>ADL Token.</returns>
        private ExternalPartyCredentialsHandlerOutputParametersIxbeNexDto HandleTokenSuccessResponse(IxbeNexServerResponseSuccess externalPartyResponse, IExternalPartyIxbeNexConfigurationParameters ixbeNexConfigurationParameters)
        {
            IBaseAdlUser user;
            SessionToken adlSessionToken;
            IExternalPartySessionTokenParametersIxbeNex externalPartySessionTokenParameters;

            try
            {
                // Get user
                user = this._adlUserDataAccess.GetUser(externalPartyResponse.UserEmail);

                // Runs before any session token is issued, so a user the validator refuses never
                // receives one.
                this._externalPartyCredentialsValidator.ValidateExternalParty(user);

                // The session lifetime comes from the IxbeNex response, not from local settings.
                externalPartySessionTokenParameters = this.GetExternalPartySessionTokenParameters(externalPartyResponse);

                // Handle login
                adlSessionToken = this._externalPartyCredentialsValidator.HandleSuccessLogin(user, externalPartySessionTokenParameters);

                // Token and redirect URLs come from one call: the URLs are from the settings
                // loaded at the start of Authenticate.
                return new ExternalPartyCredentialsHandlerOutputParametersIxbeNexDto
                {
                    Token = adlSessionToken.Token,
                    ErrorRedirectUrl = ixbeNexConfigurationParameters.ErrorRedirectUrl,
                    LogoutRedirectUrl = ixbeNexConfigurationParameters.PostLogoutRedirectUrl
                };
            }
            catch (Exception exception)
            {
                // Rethrown unchanged with its stack trace; Authenticate wraps it afterwards.
                throw;
            }
        }

        /// <summary>
        /// Get external party session token parameters.
        /// </summary>
        /// <param name="externalPartyResponse">IxbeNex response.</param>
        /// <returns>External party session token parameters.</returns>
        private IExternalPartySessionTokenParametersIxbeNex GetExternalPartySessionTokenParameters(IxbeNexServerResponseSuccess externalPartyResponse)
        {
            try
            {
                // Only ExpirationSeconds is set here; any other members keep whatever the
                // container-provided instance already holds.
                IExternalPartySessionTokenParametersIxbeNex processParameters = IocManager.Instance.Resolve<IExternalPartySessionTokenParametersIxbeNex>();
                // TokenExpiration is copied as-is into a field read as seconds.
                processParameters.ExpirationSeconds = externalPartyResponse.TokenExpiration;

                return processParameters;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Handle Token Error Response.
        /// </summary>
        /// <param name="response">External IxbeNex party response.</param>
        private void HandleTokenErrorResponse(IxbeNexServerResponseError response)
        {
            try
            {
                // Thrown inside its own try and rethrown at once; the server's error text becomes
                // the message and its description goes into AdditionalDetails.
                throw new ExternalPartyAuthenticationException(response.Error)
                {
                    AdditionalDetails = response.ErrorDescription,
                    Response = ResponseCode.ExternalPartyAuthenticationFailed
                };
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get IxbeNex exception response.
        /// </summary>
        /// <returns>Exception.</returns>
        private ExternalPartyAuthenticationException GetExceptionResponse(Exception exception)
        {
            try
            {
                // The same response code is used for every failure, so callers cannot tell a
                // server error from a local fault by code; the full ToString, stack trace
                // included, goes into AdditionalDetails.
                return new ExternalPartyAuthenticationException(exception.Message)
                {
                    AdditionalDetails = exception.ToString(),
                    Response = ResponseCode.ExternalPartyAuthenticationFailed
                };
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Get IxbeNex parameters.
        /// </summary>
        /// <returns>Current IxbeNex parameters.</returns>
        private IExternalPartyIxbeNexConfigurationParameters GetIxbeNexParameters()
        {
            List<SystemParameterData> settingsResult;
            SystemParameterData systemParameterDataRequest;

            try
            {
                // Load system parameters data:
                systemParameterDataRequest = new SystemParameterData
                {
                    SystemParameterKey = new SystemParameterKey
                    {
                        CallerIdentifier = SystemParameterKey.CallerIdentifierDefault,
                        CallerName = ExternalPartyCredentialsHandlerIxbeNex.SystemParametersCallerName
                    }
                };

                // Entries are looked up by the default caller identifier and the constant caller
                // name; the sequence is made a list so Find can be used below.
                settingsResult = this._systemParametersManager.LoadDefenition(systemParameterDataRequest).ToList();

                // A container-provided instance is filled in field by field from the loaded
                // entries.
                IExternalPartyIxbeNexConfigurationParameters processParameters = IocManager.Instance.Resolve<IExternalPartyIxbeNexConfigurationParameters>();
                // Find returns null when a key is absent, so a missing parameter throws
                // NullReferenceException on .Value; string.Equals here is ordinal and
                // case-sensitive, and with duplicate keys the first entry wins.
                processParameters.TokenAuthorizationUrl = settingsResult.Find(x => x.SystemParameterKey.ParameterKey.Equals("TokenAuthorizationUrl")).Value;
                processParameters.TokenAuthorizationRequestBody = settingsResult.Find(x => x.SystemParameterKey.ParameterKey.Equals("TokenAuthorizationRequestBody")).Value;
                processParameters.ClientId = settingsResult.Find(x => x.SystemParameterKey.ParameterKey.Equals("ClientId")).Value;
                processParameters.ClientSecret = settingsResult.Find(x => x.SystemParameterKey.ParameterKey.Equals("ClientSecret")).Value;
                processParameters.PostLogoutRedirectUrl = settingsResult.Find(x => x.SystemParameterKey.ParameterKey.Equals("PostLogoutRedirectUrl")).Value;
                processParameters.ErrorRedirectUrl = settingsResult.Find(x => x.SystemParameterKey.ParameterKey.Equals("ErrorRedirectUrl")).Value;

                return processParameters;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Get IxbeNex configuration parameters.
        /// </summary>
        /// <returns>IxbeNex configuration parameters.</returns>
        public IExternalPartyIxbeNexConfigurationParameters GetConfigurationParameters()
        {
            try
            {
                // Exposes the same loading to callers; unlike Authenticate, exceptions here are
                // rethrown as they are, not wrapped.
                return GetIxbeNexParameters();
            }
            catch (Exception exception)
            {
                throw;
            }
        }
    }
}
