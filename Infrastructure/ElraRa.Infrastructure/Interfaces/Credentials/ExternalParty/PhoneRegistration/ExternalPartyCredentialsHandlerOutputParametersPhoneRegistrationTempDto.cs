/*
 * Result of the temporary phone-registration sign-in: the token.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public class ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationTempDto
    {
        public string Token { get; set; }
    }
}
