/*
 * Sends requests to an external affiliated party over HTTP and attaches an authorization token,
 * which it fetches lazily through a form-encoded password grant and caches on this instance.
 * Derived classes provide the dispatcher type, the token endpoint parameters and Init. A call runs
 * from SendRequestWithUnauthorizedCatch to SendRequest, then InternalSendRequest, then the
 * injected IWebRequestDispatcher. Clearing the cached token makes the next read of Token fetch a
 * fresh one, and each retry path depends on that.
 */
using ElraRa.Infrastructure.Exceptions.AdditionalData;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities;

using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json.Linq;

namespace BL.Credentials.ExternalParty
{
    public abstract class ExternalPartyAffiliatedRequestDispatcherBase : IAffiliatedRequestDispatcher
    {
        private readonly Logger _logger = new Logger(typeof(ExternalPartyAffiliatedRequestDispatcherBase),
            ElraRaLogicalUnit.ExternalParty);

        /// <summary>
        /// Guards _token so that concurrent readers that find it empty make only one token fetch
        /// between them.
        /// </summary>
        private readonly object _lockTokenRequest = new object();

        private readonly IWebRequestDispatcher _webRequestDispatcher;

        /// <summary>
        /// Starts empty, so the first read of Token triggers GetToken.
        /// </summary>
        private string _token = "";

        protected ExternalPartyAffiliatedRequestDispatcherBase(
            IWebRequestDispatcher webRequestDispatcher)
        {
            _webRequestDispatcher = webRequestDispatcher;
        }

        public abstract AffiliatedRequestDispatcherTypes DispatcherType { get; }

        /// <summary>
        /// Supplies the grant type, credentials, client id, URL, method and content type that
        /// GetToken uses to build its form body.
        /// </summary>
        protected abstract IAffiliatedConfigurationRequestTokenParameters TokenParameters { get; }

        public string Token
        {
            get
            {
                // The fetch runs inside the lock, so other threads block on it until GetToken
                // returns or throws. If it throws, _token stays empty and the next read tries
                // again.
                lock (_lockTokenRequest)
                {
                    if (string.IsNullOrEmpty(_token))
                    {
                        _token = GetToken();
                    }
                }
                return _token;
            }

            set
            {
                lock (_lockTokenRequest)
                {
                    _token = value;
                }
            }
        }

        public abstract void Init(IAffiliatedConfigurationParametersGroups affiliatedConfigurationParameters);

        private bool ServerCertificateValidationCallback(object sender, X509Certificate certificate,
            X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when TLS validation reported no policy errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Covers expiry that the server reports as HTTP 401. It clears the token, fetches a new
        /// one and resends once. A failure on that second send is not caught here, so it reaches
        /// the caller. Any other WebException is logged and rethrown unchanged.
        /// </summary>
        protected AffiliatedResponseBase SendRequestWithUnauthorizedCatch(AffiliatedRequestBase request)
        {
            try
            {
                return SendRequest(request);
            }
            catch (WebException webException)
            {
                var webExceptionStatus = webException.GetWebExceptionAdditionalData();
                var statusCode = webExceptionStatus.StatusCode;
                var additionalData = webExceptionStatus.AdditionalData;
                var exceptionStatus = webExceptionStatus.Status;

                if (statusCode.HasValue && statusCode.Value == HttpStatusCode.Unauthorized)
                {
                    //כנראה שבג׳ט הטוקן פג, נבקש טוקן חדש ונשלח שוב
                    _logger.Error(webException, "SendRequestWithUnauthorizedCatch", exceptionStatus,statusCode,request,additionalData);
                    // Setting null empties the cache, so the read of Token on the next line calls
                    // GetToken.
                    Token = null;
                    request.Authorization = Token;
                    return SendRequest(request);
                }

                //במידה ולא רלוונטי להזדהות מחדש נזרוק את השגיאה ללוגיקה העליונה
                _logger.Error(webException, "SendRequestWithUnauthorizedCatch", exceptionStatus, statusCode, request, additionalData);

                throw;
            }
        }

        protected AffiliatedResponseBase SendRequest(AffiliatedRequestBase request)
        {
            try
            {
                // ServicePointManager's callback is process-wide. Removing it before adding it
                // keeps repeated calls from registering this handler more than once.
                ServicePointManager.ServerCertificateValidationCallback -=
                    ServerCertificateValidationCallback;
                ServicePointManager.ServerCertificateValidationCallback +=
                    ServerCertificateValidationCallback;

                request.Authorization = Token;

                var responseString = InternalSendRequest(request);

                // ParseResponse receives the request type, so it can build the response for that
                // kind of request.
                var response = AffiliatedResponseBase.ParseResponse(responseString, request.RequestType);

                // Covers expiry reported in the response body rather than as an HTTP status. It
                // retries once through InternalSendRequest. A TokenError in the retried response
                // is returned without checking it again.
                if (IsResponseTokenError(response))
                {
                    //כנראה שהטוקן פג, נבקש טוקן חדש ונשלח שוב

                    Token = null;
                    request.Authorization = Token;
                    return AffiliatedResponseBase.ParseResponse(InternalSendRequest(request),
                        request.RequestType);
                }

                return response;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private static bool IsResponseTokenError(AffiliatedResponseBase response)
        {
            return response.ResponseType == AffiliatedResponseTypesEnum.TokenError;
        }

        /// <summary>
        /// Builds an AffiliatedRequestToken from TokenParameters and sends it. It returns the
        /// parsed token, or throws ExternalPartyAuthenticationException when the server answered
        /// with an error.
        /// </summary>
        private string GetToken()
        {
            try
            {
                // The credentials are URL-encoded into the form body, so a value containing '&'
                // or '=' stays within its own field.
                var request = new AffiliatedRequestToken
                {
                    Data = string.Format("grant_type={0}&username={1}&password={2}&client_id={3}",
                        TokenParameters.GrantType, WebUtility.UrlEncode(TokenParameters.UserName),
                        WebUtility.UrlEncode(TokenParameters.Password), TokenParameters.ClientId),
                    Url = TokenParameters.Url,
                    Method = TokenParameters.Method,
                    ContentType = TokenParameters.ContentType
                };

                request.HeaderValues.Add("Cache-Control", "no-cache");
                // No Authorization value is set on this request, so InternalSendRequest adds no
                // Authorization header to the token call.
                string strResponse = InternalSendRequest(request);

                var token = ParseTokenReponse(strResponse);
                if (token == null)
                {
                    throw new ExternalPartyAuthenticationException("Failed to get token")
                    {
                        AdditionalDetails = request.ToString()
                    };
                }

                return token;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [Log]
        private string InternalSendRequest(AffiliatedRequestBase request)
        {
            try
            {
                // Resolves a new IWebRequest from the container for each call, so headers from one
                // send are not carried into the next.
                IWebRequest webRequest = IocManager.Instance.Resolve<IWebRequest>();
                webRequest.Url = request.Url;
                webRequest.Method = request.Method;
                webRequest.ContentType = request.ContentType;
                webRequest.Data = request.Data;

                // The header is added only when there is a token, which leaves requests without
                // one unauthenticated.
                if (!string.IsNullOrWhiteSpace(request.Authorization))
                {
                    webRequest.Headers.Add(
                        new System.Collections.Generic.KeyValuePair<string, string>("Authorization",
                            request.Authorization));
                }

                if (request.HeaderValues != null)
                {
                    webRequest.Headers.AddRange(request.HeaderValues);
                }

                return SendToWebRequestDispatcher(webRequest);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [Log]
        private string SendToWebRequestDispatcher(IWebRequest webRequest)
        {
            return _webRequestDispatcher.SendWebRequest(webRequest);
        }

        private string ParseTokenReponse(string responseString)
        {
            try
            {
                var o = JObject.Parse(responseString);

                // An OAuth-style error member means the grant failed. It is logged and null is
                // returned, which GetToken turns into an authentication exception.
                if (o["error"] != null)
                {
                    var error = o.SafeReadValueFromElement("error");
                    var errorDescription = o.SafeReadValueFromElement("error_description");

                    _logger.Info("ParseTokenReponse", string.Format("Error = {0}, ErrorDescription = {1}",
                        error, errorDescription));
                    return null;
                }

                string accessToken = o.SafeReadValueFromElement("access_token");
                string tokenType = o.SafeReadValueFromElement("token_type");
                _logger.Info("ParseTokenReponse", string.Format("Token type = {0}", tokenType));

                // The result is ready to use as a header value: token_type "Bearer" and
                // access_token "abc" give "Bearer abc".
                return string.Format("{0} {1}", tokenType, accessToken);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
