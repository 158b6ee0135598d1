/*
 * Result of IxbeNex sign-in: a token plus redirect URLs for after an error or a logout.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex
{
    public class ExternalPartyCredentialsHandlerOutputParametersIxbeNexDto
    {
        public string Token { get; set; }
        public string ErrorRedirectUrl { get; set; }
        public string LogoutRedirectUrl { get; set; }
    }
}
