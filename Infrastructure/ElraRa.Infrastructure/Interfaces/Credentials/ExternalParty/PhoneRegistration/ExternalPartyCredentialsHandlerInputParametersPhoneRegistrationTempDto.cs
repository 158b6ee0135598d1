/*
 * Input to the temporary phone-registration sign-in: only the registration attempt data.
 */
using ElraRa.Infrastructure.Interfaces.TempToken;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public class ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto
    {
        public IPhoneNumberRegistrationAttemptData PhoneNumberRegistrationData { get; set; }
    }
}
