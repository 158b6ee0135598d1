/*
 * Result of a paired-device sign-in, holding only the token as text.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice
{
    public class ExternalPartyCredentialsHandlerOutputParametersWithDeviceDto
    {
        public string Token { get; set; }
    }
}
