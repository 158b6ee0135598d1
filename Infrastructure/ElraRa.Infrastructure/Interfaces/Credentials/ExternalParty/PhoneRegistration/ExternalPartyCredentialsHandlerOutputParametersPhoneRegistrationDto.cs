/*
 * Result of phone-registration sign-in: the token.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public class ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto
    {
        public string Token { get; set; }
    }
}
