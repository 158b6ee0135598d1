/*
 * Builds an outgoing HTTP request from a Bralatra SFDC request object, sends it through the
 * injected dispatcher, and turns the reply text into a typed response chosen by the request type.
 * A WebException does not end the call: the HTTP status code and error body, when present, are
 * captured, logged and then parsed like a normal reply. Only a failure while parsing is logged and
 * rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using MadEyeLog;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities;
using System.Diagnostics;
using PostSharp.Patterns.Diagnostics;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// Dispatches requests to the Bralatra SFDC endpoint and turns each reply into a typed
    /// response. HTTP error replies are still parsed rather than thrown.
    /// </summary>
    [Trace()]
    public class ExternalPartyRequestDispatcherBralatraSfdc : IExternalPartyRequestDispatcherBralatraSfdc
    {
        /// <summary>
        /// Set once in the constructor and shared by every SendRequest call.
        /// </summary>
        private readonly IWebRequestDispatcher _webRequestDispatcher;
        private readonly Logger _logger = new Logger(typeof(ExternalPartyAuthenticationCacheBralatraSfdc), ElraRaLogicalUnit.ExternalPartyCredentials);

        public ExternalPartyRequestDispatcherBralatraSfdc(IWebRequestDispatcher webRequestDispatcher)
        {
            _webRequestDispatcher = webRequestDispatcher;
        }

        public BralatraSfdcServerResponseBase SendRequest(BralatraSfdcServerRequestBase request)
        {
            BralatraSfdcServerResponseBase response = default;

            IWebRequest webRequest = IocManager.Instance.Resolve<IWebRequest>();
            webRequest.Url = request.Url;
            webRequest.Method = request.Method;
            webRequest.ContentType = request.ContentType;
            webRequest.Data = request.Data;

            // The header is added only when the token has non-whitespace text; for example, token
            // "abc" sends "Authorization: OAuth abc", while null, "" or "   " sends no header.
            if (!string.IsNullOrWhiteSpace(request.Token))
            {
                var collection = new KeyValuePair<string, string>("Authorization", "OAuth " + request.Token);
                webRequest.Headers.Add(collection);
            }

            // The flags are combined with a bitwise OR, so TLS 1.0, 1.1 and 1.2 are all allowed
            // for this request.
            webRequest.SecurityProtocolTypeToUse = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);

            string responseString = "";
            // Stays null on success, and also when the exception carries no HTTP response such as
            // a failed connection, so in those cases the parser gets no status code.
            HttpStatusCode? statusCode = null;
            try
            {
                responseString = _webRequestDispatcher.SendWebRequest(webRequest);
            }
            catch (WebException ex)
            {
                var webExceptionStatus = ex.Status;
                var httpWebResponse = ex.Response as HttpWebResponse;
                if (httpWebResponse != null)
                {
                    statusCode = httpWebResponse.StatusCode;
                }

                // Also called when httpWebResponse is null; reading its stream then throws inside
                // the helper, which catches it and returns an empty string.
                responseString = TryGetResponseFromErrorResponse(httpWebResponse);

                _logger.Error(ex, nameof(SendRequest), webExceptionStatus, statusCode, statusCode, request);
            }

            // Reached after success or after a handled WebException; any other exception type from
            // the dispatcher propagates from SendRequest without being logged here.
            response = ParseReponse(request, responseString, statusCode);

            return response;
        }

        [return: LogReturnValue(Level = Severity.None)]
        private string TryGetResponseFromErrorResponse(WebResponse webResponse)
        {
            // Stays empty and is returned if the body cannot be read for any reason.
            string responseString = string.Empty;
            try
            {
                // Disposing the StreamReader also closes the underlying response stream.
                using (var stream = new StreamReader(webResponse.GetResponseStream()))
                {
                    responseString = stream.ReadToEnd();
                }
            }
            catch
            {
                // eat exception if unable to get response
            }

            return responseString;
        }

        [return: LogReturnValue(Level = Severity.None)]
        private BralatraSfdcServerResponseBase ParseReponse(BralatraSfdcServerRequestBase request, string responseString, HttpStatusCode? statusCode = default)
        {
            try
            {
                // The request type, raw body and optional status code are all passed to the static
                // parser, which picks the response type.
                return BralatraSfdcServerResponseBase.ParseResponse(request.RequestType, responseString, statusCode);
            }
            catch (Exception e)
            {
                _logger.Error(e, nameof(ParseReponse), request, responseString, statusCode);
                // A bare throw keeps the original stack trace after the error has been logged.
                throw;
            }
        }
    }
}
