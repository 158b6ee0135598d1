/*
 * Sends an affiliated request to an external party over HTTP, and obtains or reuses a session
 * token when the request needs authentication. SendRequestWithUnauthorizedCatch decides whether
 * GetToken must run first. SendRequest then calls InternalSendRequest and retries it once, with
 * Token cleared, after a 401 or 403. InternalSendRequest builds the URL from the request and the
 * party's host and path parameters, adds headers including the shared Token, sends the request and
 * stores the parsed result in Response. Token and ExternalParty are state shared by every send.
 */
using Newtonsoft.Json;
using PostSharp.Patterns.Threading;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Extensions;
using ElraRa.Infrastructure.External.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.ExternalParty.DispatcherObjects;
using ElraRa.Infrastructure.Utilities;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.JsonEntities;
using System.Text.RegularExpressions;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// External Party Affiliated Request Dispatcher Base
    /// </summary>
    public abstract partial class ExternalPartyAffiliatedRequestDispatcherBase : IExternalPartyAffiliatedRequestDispatcher
    {
        /// <summary>
        /// Token
        /// </summary>
        public string Token { [FullMethodLogging] get; [FullMethodLogging] set; }

        /// <summary>
        /// External party
        /// </summary>
        public IExternalPartyObject ExternalParty { get; set; }
        
        /// <summary>
        /// Attached only around sends to one particular external system; it accepts the server
        /// certificate exactly when the SSL policy check reported no errors.
        /// </summary>
        [FullMethodLogging]
        [BaseMethodAspect]
        private bool ServerCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Send request
        /// </summary>
        /// <param name="request"> Request</param>
        /// <returns> Bool</returns>
        [BaseMethodAspect]
        [FullMethodLogging]
        [BaseResilienceAspect(CircuitBreakerIsEnabled = true)]
        private bool SendRequestWithUnauthorizedCatch(AffiliatedRequestBase request)
        {
            // The configured authentication provider decides below whether a token fetch is tried
            // even when a Token is already held.
            var ExternalPartyAuthenticationProvider = ExternalParty.Parameters.GetSessionTokenParameters().AuthenticationProvider;

            // Because && binds tighter than ||, a fetch is tried when authentication is required,
            // ExternalParty is set, and either there is no Token or the provider is none of
            // Unspecified, AdlJpms and Adl. For those three providers an existing Token is reused
            // without calling GetToken.
            if (request.AuthenticationMode != AuthenticationModeEnum.WithoutAuthentication && ExternalParty != null && (Token == null || ExternalPartyAuthenticationProvider != AuthenticationProviderTypesEnum.Unspecified && ExternalPartyAuthenticationProvider != AuthenticationProviderTypesEnum.AdlJpms && ExternalPartyAuthenticationProvider != AuthenticationProviderTypesEnum.Adl))
            {
                // GetToken returns either null or the registered login transaction. using accepts
                // null, and disposing after SendRequest keeps the transaction open for the whole
                // send.
                using (var token = GetToken())
                {
                    return SendRequest(request);
                }
            }
            else
            {
                return SendRequest(request);
            }
        }


        /// <summary>
        /// Send Request
        /// </summary>
        /// <param name="request"> Request</param>
        /// <returns> Bool</returns>
        [FullMethodLogging]
        [BaseMethodAspect]
        [DistributedExecutionLimit(Key = "Single-Instance-SendRequest-Backoffice-Evnolia-Token", Limit = 1,LimitTimeout = 900000, ExecutionTimeout = 900000, ExecutionRetryInterval = 800, WaitTimeoutException = new[] { typeof(DistributedLockTimeoutException) })]
        private bool SendRequest(AffiliatedRequestBase request)
        {
            // The attribute on this method limits executions under one fixed key to 1, with 900000
            // ms (15 minute) limit and execution timeouts and an 800 ms retry interval.
            bool success = false;
            
            try
            {
                success = InternalSendRequest(request);
            }
            catch (HttpFailException e)
            {
                // Only a 401 or 403 gets one retry, and only while the password is not marked
                // expired. Any other HTTP failure, or a failure of the retry itself, propagates to
                // the caller.
                if ((e.ExceptionHttpStatus == HttpStatusCode.Unauthorized ||
                     e.ExceptionHttpStatus == HttpStatusCode.Forbidden) &&
                    ExternalParty.Parameters.SessionTokenParameters.PasswordExpired == false)
                {
                    // With Token cleared, the retry goes out without an Authorization header,
                    // because InternalSendRequest adds that header only when Token is not null.
                    Token = null;
                    success = InternalSendRequest(request);
                }
                else
                {
                    throw;
                }
            }

            return success;
        }

        /// <summary>
        /// Get Token
        /// </summary>
        /// <returns> Return null if token is obtained from request, else retunr object that implements IDisposable and Lock Token for current thread.</returns>
        [FullMethodLogging]
        [BaseMethodAspect]
        private IDisposable GetToken()
        {
            // Double-checked: the outer test skips the lock when a Token exists. The inner test
            // under lock(this) repeats it because Token may have changed while this thread waited.
            if (string.IsNullOrEmpty(Token))
            {
                lock (this)
                {
                    if (string.IsNullOrEmpty(Token))

                    {
                        var request = CreateRequestHandler(BEEEventTypeEnum.Administrator_SubmitLogin_Request);

                        // The login request gets at most 2 attempts, 500 ms apart, independent of
                        // the retry settings of the request being sent.
                        request.RetrySleepTimeMS = 500;
                        request.RetryMaxAttempts = 2;

                        // The registered transaction is the disposable handed back to the caller.
                        // It is disposed here only if sending the login request throws; otherwise
                        // the caller owns it.
                        var token = request.RegisterTransaction();
                        try
                        {
                            InternalSendRequest(GetTokenRequest(token.Request));
                        }
                        catch
                        {
                            token.Dispose();
                            throw;
                        }
                        return token;
                    }
                    else
                    {
                        // Token was already non-empty, so no login is sent and the caller has
                        // nothing to dispose.
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Internal Send Request
        /// </summary>
        /// <param name="request"> Request</param>
        /// <returns> Bool</returns>
        [BaseMethodAspect]
        [MethodTimerLoggingAspect(ReportMessenge = "Total Time Request", ReportProperties = MethodTimerReportProperties.TotalTime)]
        private bool InternalSendRequest(AffiliatedRequestBase request)
        {
            bool success = false;
            var urlRaw = request.BaseUrl + request.MethodUrl;
            var r = Regex.Split(urlRaw, @"\?");
            string url = r[0];

            if (!ExternalParty.PathParameters.IsNullOrEmpty())
            {
                var pathParams = ExternalParty.PathParameters.Split(',');
                
                foreach(var pathParam in pathParams)
                    url += "/" + pathParam;
                
                var splittedUrl = Regex.Split(urlRaw, @"\?");

                if (splittedUrl.Length > 1)
                    url += "?" + splittedUrl[1];
            }

            if (ExternalParty != null)
            {
                var fullExternalUrl = ExternalParty.ExternalSystemURL; 
                // Splitting the external URL on '//' keeps its scheme, such as 'https:'. Each
                // occurrence of BaseUrl is then replaced with that scheme plus the party's
                // configured host.
                var r2 = Regex.Split(fullExternalUrl, "//");

                var joinedExtUrl = r2[0] + "//" + this.ExternalParty.Parameters.GetHost();
                url = url.Replace(request.BaseUrl, joinedExtUrl);
            }

            url = url.Replace("//", "/");
            url = url.Replace(":/", "://");
            
            var webRequest = new WebRequestDispatcher(new Uri(url));
            webRequest.PreAuthenticate = true;
            webRequest.RetrySleepTimeMS = request.RetrySleepTimeMS;
            webRequest.RetryMaxAttempts = request.RetryMaxAttempts;
            webRequest.RequestTimeoutMS = request.RequestTimeoutMS;
            webRequest.AdlUserTokenReference.RequestWideUserReference = ExternalParty.Parameters.GetSessionTokenParameters().UseRequestWideUserReferenceSet.IsTrue();

            webRequest.Method = request.Method.ToString();
            webRequest.SourceRequest = request.SourceRequest;
            webRequest.BEEEventType = request.BEEEventType;

            webRequest.HandleHttpOption(request.xHttpOption);

            foreach (var header in request.Headers)
            {
                webRequest.Headers.Add(header.Key, header.Value);
            }

            // The raw Token is the whole Authorization value; no scheme prefix is added here.
            if (request.AuthenticationMode != AuthenticationModeEnum.WithoutAuthentication && Token != null)
            {
                webRequest.Headers.Add("Authorization", Token);
            }

            if (!ExternalParty.AdditionalHeader.IsNullOrEmpty())
            {
                // AdditionalHeader holds comma-separated 'Name:Value' pairs. Each pair is split on
                // ':' and only the first two pieces are used, so 'A:1,B:2' adds A=1 and B=2.
                var headers = ExternalParty.AdditionalHeader.Split(',');
                foreach(var header in headers)
                {
                    var nameValue = header.Split(':');
                    webRequest.Headers.Add(nameValue[0], nameValue[1]);
                }
            }

            // The name comparison is case-insensitive because the name is lowered before it is
            // compared.
            var isPegasys = ExternalParty.ExternalSystemName.ToLower().Equals("pegasys");
            if (isPegasys)
            {
                // This callback is process-wide, so it is removed in the finally block whether the
                // send returns or throws.
                ServicePointManager.ServerCertificateValidationCallback += ServerCertificateValidationCallback;
            }

            string response;
            try
            {
                response = SendToWebRequestDispatcher(webRequest);
            }
            finally
            {
                if (isPegasys)
                {
                    ServicePointManager.ServerCertificateValidationCallback -= ServerCertificateValidationCallback;
                }
            }

            if (response != null)
            {
                // With a ResponseEntityType, the body is deserialized from its Encoding.Default
                // bytes and the method reports true. Otherwise the raw body is wrapped in a
                // BaseHttpResponse and success stays false.
                if (request.ResponseEntityType != default(Type))
                {
                    var
                        jsonSerializer = new DataContractJsonSerializer(request.ResponseEntityType);
                    Response = jsonSerializer.ReadObject(
                        new MemoryStream(Encoding.Default.GetBytes(response))) as IBaseResponse;
                    success = true;
                }
                else
                {
                    Response = new BaseHttpResponse() { ResponseBody = response };
                }
                
                if (request.BEAFLogEnabled)
                {
                    var jsonDotNetSerializedResponse = JsonConvert.SerializeObject(Response, Newtonsoft.Json.Formatting.Indented);

                    webRequest.Result = jsonDotNetSerializedResponse;
                }
            }

            // The transaction is registered whenever logging is enabled, including when the
            // response was null and Result was never set.
            if (request.BEAFLogEnabled)
            {
                webRequest.RegisterTransaction();
            }

            // A null response also returns false, and Response then keeps its previous value.
            return success;
        }

        /// <summary>
        /// Send to web request dispatcher
        /// </summary>
        /// <param name="webRequest"> Web request</param>
        /// <returns> </returns>
        [FullMethodLogging]
        [BaseMethodAspect]
        private string SendToWebRequestDispatcher(IWebRequest webRequest)
        {
            // The logging and method aspects on this method apply to the network call alone, apart
            // from the URL and header work.
            return webRequest.Send();
        }

        /// <summary>
        /// Parse token response
        /// </summary>
        /// <param name="response"> Response</param>
        /// <returns> String</returns>
        [FullMethodLogging]
        [BaseMethodAspect]
        protected virtual string ParseTokenReponse(string response)
        {
            // The default returns an empty string. Because the method is virtual, derived classes
            // can supply their own parsing.
            return "";
        }
    }
}
