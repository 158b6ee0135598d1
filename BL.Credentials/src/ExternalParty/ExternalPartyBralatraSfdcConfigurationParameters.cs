/*
 * Holds the SFDC endpoints and credentials and builds the OAuth password-grant URL from them.
 */
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// The SFDC settings; the OAuth password grant carries its values in the query of the OAuth URL.
    /// </summary>
    public class ExternalPartyBralatraSfdcConfigurationParameters : IExternalPartyBralatraSfdcConfigurationParameters
    {
        public string LoginUrl { get; set; }
        public string ResetPasswordUrl { get; set; }
        public string OauthUrl { get; set; }
        public string GrantType { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public string BuildOauthUrlWithParameters()
        {
            // Each value goes through Uri.EscapeDataString, so characters such as & or = in a
            // secret are percent-encoded, and a null value throws ArgumentNullException. OauthUrl
            // is inserted unescaped and followed directly by '?'.
            return $"{OauthUrl}?grant_type={Uri.EscapeDataString(GrantType)}&client_id={Uri.EscapeDataString(ClientId)}" +
                   $"&client_secret={Uri.EscapeDataString(ClientSecret)}&username={Uri.EscapeDataString(UserName)}&password={Uri.EscapeDataString(Password)}";
        }
    }
}
