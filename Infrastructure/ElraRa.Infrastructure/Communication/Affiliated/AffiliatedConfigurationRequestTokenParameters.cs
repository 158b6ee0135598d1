/*
 * Extends the request settings with a user name, password and grant type for a token request.
 */
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

namespace ElraRa.Infrastructure.Communication.Affiliated
{
    public class AffiliatedConfigurationRequestTokenParameters : AffiliatedConfigurationRequestParameters, IAffiliatedConfigurationRequestTokenParameters
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string GrantType { get; set; }
    }
}
