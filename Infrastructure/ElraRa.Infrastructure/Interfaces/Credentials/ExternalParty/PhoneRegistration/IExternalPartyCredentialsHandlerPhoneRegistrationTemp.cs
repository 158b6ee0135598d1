/*
 * Declares the temporary phone-registration sign-in: Authenticate maps its input DTO to its output
 * DTO, and GetConfigurationParameters returns that flow's empty configuration interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    /// <summary>Temporary sign-in of a phone number being registered.</summary>
    public interface IExternalPartyCredentialsHandlerPhoneRegistrationTemp
    {
        ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationTempDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto inputParameters);

        IExternalPartyPhoneRegistrationTempConfigurationParameters GetConfigurationParameters();
    }
}
