/*
 * Settings for IxbeNex token authorization: URL, request body, client id and secret, and redirect
 * URLs. BuildTokenAuthorizationRequestBody makes a body string from a code.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex
{
    public interface IExternalPartyIxbeNexConfigurationParameters
    {
        string TokenAuthorizationUrl { get; set; }
        string TokenAuthorizationRequestBody { get; set; }
        string ClientId { get; set; }
        string ClientSecret { get; set; }
        string PostLogoutRedirectUrl { get; set; }
        string ErrorRedirectUrl { get; set; }
        string BuildTokenAuthorizationRequestBody(string code);
    }
}
