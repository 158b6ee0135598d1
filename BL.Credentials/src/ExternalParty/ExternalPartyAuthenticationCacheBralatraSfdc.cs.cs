/*
 * Caches one OAuth token for the Bralatra SFDC integration. On the first request it loads
 * connection settings from system parameters, sends an OAuth request through the injected
 * dispatcher and keeps the returned values until InvalidateToken clears them. TryGetToken returns
 * an empty string on failure, while GetToken throws. Both go through the private overload under
 * one lock, so only one caller at a time can run the OAuth exchange. A failed attempt caches
 * nothing, so the next call tries again.
 */
using System;
using System.Linq;
using System.Text;
using BL.Credentials;
using PostSharp.Aspects;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.SystemParameters;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyAuthenticationCacheBralatraSfdc :
        ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra.IExternalPartyAuthenticationCacheBralatraSfdc
    {
        private const string SystemParametersCallerName = "BralatraSfdcAuthorizationParameters";
        /// <summary>
        /// Static, so the lock is shared by every instance, even though each instance holds its own
        /// cached credentials.
        /// </summary>
        private static readonly object CredentialsLocker = new object();
        private readonly ISystemParametersManager _systemParametersManager;
        private readonly Logger _logger = new Logger(typeof(ExternalPartyAuthenticationCacheBralatraSfdc), ElraRaLogicalUnit.Credentials);
        private readonly IExternalPartyRequestDispatcherBralatraSfdc _requestDispatcherBralatraSfdc;
        /// <summary>
        /// Null means nothing is cached yet or the cache was invalidated; the token is read from
        /// here.
        /// </summary>
        private IBralatraSfdcServerOauthValues _credentials;

        public ExternalPartyAuthenticationCacheBralatraSfdc(ISystemParametersManager systemParametersManager,
            IExternalPartyRequestDispatcherBralatraSfdc requestDispatcherBralatraSfdc)
        {
            _systemParametersManager = systemParametersManager;
            _requestDispatcherBralatraSfdc = requestDispatcherBralatraSfdc;
        }

        [LogMethod]
        public string TryGetToken()
        {
            // Non-throwing variant: an OAuth failure that is handled in PerformOauth yields an
            // empty string instead of an exception.
            return TryGetToken(false);
        }

        [LogMethod]
        public string GetToken()
        {
            // Throwing variant: a failed OAuth raises ExternalPartyAuthenticationException instead
            // of returning an empty string.
            return TryGetToken(true);
        }

        [LogMethod]
        private string TryGetToken(bool throwOnFail)
        {
            // The network call in PerformOauth runs while the lock is held, so concurrent callers
            // wait for that attempt rather than starting their own.
            lock (CredentialsLocker)
            {
                // PerformOauth runs only when nothing is cached, and a null result leaves the
                // field null, so the next call retries.
                _credentials ??= PerformOauth(throwOnFail);
                return _credentials != null ? _credentials.Token : string.Empty;
            }
        }

        [LogMethod]
        public void InvalidateToken()
        {
            lock (CredentialsLocker)
            {
                // Clearing under the same lock keeps this from racing an OAuth exchange that is in
                // progress; the next token request performs a fresh OAuth.
                _credentials = null;
            }
        }

        [LogMethod]
        private IBralatraSfdcServerOauthValues PerformOauth(bool throwOnFail)
        {
            // Retrieve parameters from external parameters instance
            var configurationParameters = GetConfigurationParameters();
            // Every credential field comes straight from the freshly loaded system parameters, so
            // changed settings take effect at the next OAuth.
            var request = new BralatraSfdcServerRequestOauth
            {
                Url = configurationParameters.BuildOauthUrlWithParameters(),
                GrantType = configurationParameters.GrantType,
                ClientId = configurationParameters.ClientId,
                ClientSecret = configurationParameters.ClientSecret,
                UserName = configurationParameters.UserName,
                Password = configurationParameters.Password
            };

            IBralatraSfdcServerOauthValues response = null;
            try
            {
                var serverResponse = _requestDispatcherBralatraSfdc.SendRequest(request);
                // An OAuth error response is logged with its details, and response stays null,
                // which counts as a failure below.
                if (serverResponse.ResponseType == BralatraSfdcServerResponseTypesEnum.OauthError)
                {
                    var responseErrorDetails =
                        GetResponseErrorDetails(serverResponse as BralatraSfdcServerOauthResponseError);
                    _logger.ErrorWithoutException(nameof(PerformOauth), responseErrorDetails);
                }
                else
                {
                    // If the response is neither an OauthError nor an
                    // IBralatraSfdcServerOauthValues, the cast gives null and the call counts as a
                    // failure with nothing logged.
                    response = serverResponse as IBralatraSfdcServerOauthValues;
                }
            }
            catch (Exception e)
            {
                // Dispatch exceptions are logged with the request URL and not rethrown. In
                // throwing mode they become a new authentication exception that does not carry the
                // original.
                _logger.Error(e, nameof(PerformOauth), request.Url);
            }

            // Failure here covers an error response, a caught exception or an unrecognised
            // response type.
            if (throwOnFail && response == null)
            {
                throw new ElraRa.Infrastructure.Exceptions.ExternalParty.ExternalPartyAuthenticationException(
                    "Oauth failed");
            }

            return response;
        }

        [LogMethod]
        private string GetResponseErrorDetails(BralatraSfdcServerOauthResponseError responseError)
        {
            // Builds three labelled lines, each ended by AppendLine, as one multi-line log
            // message.
            var sb = new StringBuilder();
            sb.AppendLine($"Error: {responseError.Error}");
            sb.AppendLine($"ErrorDescription: {responseError.ErrorDescription}");
            sb.AppendLine($"OriginalResponse: {responseError.OriginalResponse}");

            return sb.ToString();
        }

        /// <summary>
        /// Retrieve parameters from the external parameters
        /// </summary>
        [LogMethod]
        public IExternalPartyBralatraSfdcConfigurationParameters GetConfigurationParameters()
        {
            // The default caller identifier combined with this class's caller name selects the
            // group of parameters for this integration.
            var systemParameterData = new SystemParameterData()
            {
                SystemParameterKey = new SystemParameterKey()
                {
                    CallerIdentifier = SystemParameterKey.CallerIdentifierDefault,
                    CallerName = SystemParametersCallerName
                }
            };
            var parameters = _systemParametersManager.LoadDefenition(systemParameterData).ToList();
            var bralatraSocConfigurationParameters =
                IocManager.Instance.Resolve<IExternalPartyBralatraSfdcConfigurationParameters>();
            // Find returns null when a key is absent, so reading Value then throws
            // NullReferenceException. Keys are matched with a case-sensitive Equals. PerformOauth
            // calls this method before its try block, so such an exception also reaches
            // TryGetToken callers.
            bralatraSocConfigurationParameters.LoginUrl =
                parameters.Find(x => x.SystemParameterKey.ParameterKey.Equals("LoginUrl")).Value;
            bralatraSocConfigurationParameters.ResetPasswordUrl = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("ResetPasswordUrl")).Value;
            bralatraSocConfigurationParameters.OauthUrl = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("OauthUrl")).Value;
            bralatraSocConfigurationParameters.GrantType = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("GrantType")).Value;
            bralatraSocConfigurationParameters.ClientId = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("ClientId")).Value;
            bralatraSocConfigurationParameters.ClientSecret = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("ClientSecret")).Value;
            bralatraSocConfigurationParameters.UserName = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("UserName")).Value;
            bralatraSocConfigurationParameters.Password = parameters
                .Find(x => x.SystemParameterKey.ParameterKey.Equals("Password")).Value;

            return bralatraSocConfigurationParameters;
        }
    }
}
