/*
 * Holds the settings for an external party's token authorization and redirects, and fills the
 * stored request-body template with an authorization code and the client credentials.
 */
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex;
using ElraRa.Infrastructure.Tracing;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyIxbeNexConfigurationParameters : IExternalPartyIxbeNexConfigurationParameters
    {
        #region Members

        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string TokenAuthorizationUrl { get; set; }

        /// <summary>
        /// The body template, the client secret and the builder below use the confidential trace
        /// parameter set, while the URLs and client id use the plain one.
        /// </summary>
        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CONFIDENTIAL_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string TokenAuthorizationRequestBody { get; set; }

        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string ClientId { get; set; }

        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CONFIDENTIAL_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string ClientSecret { get; set; }

        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string PostLogoutRedirectUrl { get; set; }

        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string ErrorRedirectUrl { get; set; }

        [TraceAspect(Parameters = ConfigurationHelper.TRACE_CONFIDENTIAL_CREDENTIAL_READ_WRITE_PARAMETERS)]
        public string BuildTokenAuthorizationRequestBody(string code)
        {
            // Placeholder {0} takes the code, {1} the client id and {2} the secret, so the
            // template "c={0}&id={1}" with code "x" and id "y" gives "c=x&id=y". A null template
            // throws.
            return string.Format(TokenAuthorizationRequestBody, code, ClientId, ClientSecret);
        }

        #endregion
    }
}
