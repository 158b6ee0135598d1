/*
 * Copies the URL, method, content type and body of an IxbeNex request onto a web request resolved
 * from the container, sends it through the injected dispatcher and parses the returned text into a
 * typed response. Unlike the Bralatra dispatcher, this code does not catch send errors or read
 * error bodies itself.
 */
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex;
using ElraRa.Infrastructure.Utilities;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication;
using MadEyeLog;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Aspects;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// Dispatches requests to the IxbeNex endpoint. It sends no token and no TLS setting.
    /// </summary>
    [Trace()]
    [ExceptionShield()]
    public class ExternalPartyRequestDispatcherIxbeNex : IExternalPartyRequestDispatcherIxbeNex
    {
        private readonly IWebRequestDispatcher _webRequestDispatcher;

        public ExternalPartyRequestDispatcherIxbeNex(IWebRequestDispatcher webRequestDispatcher)
        {
            _webRequestDispatcher = webRequestDispatcher;
        }

        public IxbeNexServerResponseBase SendRequest(IxbeNexServerRequestBase request)
        {
            IWebRequest webRequest = IocManager.Instance.Resolve<IWebRequest>();
            webRequest.Url = request.Url;
            webRequest.Method = request.Method;
            webRequest.ContentType = request.ContentType;
            webRequest.Data = request.Data;

            // Any exception from sending is not handled in this method; it is left to the
            // class-level ExceptionShield aspect.
            string responseString = _webRequestDispatcher.SendWebRequest(webRequest);

            IxbeNexServerResponseBase response = ParseReponse(responseString);

            return response;
        }

        /// <summary>
        /// Configured with ReturnDefaultValue; the default for this reference return type is null,
        /// so SendRequest may hand a null response to its caller when parsing fails.
        /// </summary>
        [ExceptionShield(ExceptionAction.ReturnDefaultValue)]
        private IxbeNexServerResponseBase ParseReponse(string responseString)
        {
            return IxbeNexServerResponseBase.ParseResponse(responseString);
        }

    }
}
