/*
 * Checks around an external sign-in. Three validations on a user return nothing. Three
 * HandleSuccessLogin overloads each return a SessionToken, for a user, a device or a phone
 * registration attempt, and each takes the provider's session-token parameters.
 */
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty
{
    public interface IExternalPartyCredentialsValidator
    {
        void ValidateExternalParty(IBaseAdlUser user);
        void ValidateUserExists(IBaseAdlUser user);
        void ValidateLoginAllowed(IBaseAdlUser user);
        SessionToken HandleSuccessLogin(IBaseAdlUser user, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
        SessionToken HandleSuccessLogin(IDeviceAdl device, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
        SessionToken HandleSuccessLogin(IPhoneNumberRegistrationAttemptData phoneNumberRegistration, IExternalPartySessionTokenParameters externalPartySessionTokenParameters);
    }
}
