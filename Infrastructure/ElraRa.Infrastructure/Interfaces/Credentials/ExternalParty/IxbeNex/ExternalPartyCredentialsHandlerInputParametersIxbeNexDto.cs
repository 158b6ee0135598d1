/*
 * Input to IxbeNex sign-in: the authorization code only.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex
{
    public class ExternalPartyCredentialsHandlerInputParametersIxbeNexDto
    {
        public string Code { get; set; }
    }
}
