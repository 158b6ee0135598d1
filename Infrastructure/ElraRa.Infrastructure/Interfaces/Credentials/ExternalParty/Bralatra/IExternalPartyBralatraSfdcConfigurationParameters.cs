/*
 * Settings for Bralatra SFDC: login, password reset and OAuth URLs, grant type, and client and
 * user credentials. BuildOauthUrlWithParameters returns the OAuth URL with parameters added.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra
{
    public interface IExternalPartyBralatraSfdcConfigurationParameters
    {
        string LoginUrl { get; set; }
        string ResetPasswordUrl { get; set; }
        string OauthUrl { get; set; }
        string GrantType { get; set; }
        string ClientId { get; set; }
        string ClientSecret { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string BuildOauthUrlWithParameters();
    }
}
