/*
 * Holds one outgoing request's settings: client id, content type, method and URL, all as strings.
 */
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

namespace ElraRa.Infrastructure.Communication.Affiliated
{
    public class AffiliatedConfigurationRequestParameters : IAffiliatedConfigurationRequestParameters
    {
        public string ClientId { get; set; }
        public string ContentType { get; set; }
        public string Method { get; set; }
        public string Url { get; set; }
    }
}
