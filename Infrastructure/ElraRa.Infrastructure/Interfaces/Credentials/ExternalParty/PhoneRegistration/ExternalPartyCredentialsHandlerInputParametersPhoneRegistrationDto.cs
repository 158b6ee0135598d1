/*
 * Input to phone-registration sign-in: an account identifier string and the device being signed
 * in.
 */
using ElraRa.Infrastructure.Interfaces.Device;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public class ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto
    {
        public string Account { get; set; }
        public IDeviceAdl Device { get; set; }
    }
}
