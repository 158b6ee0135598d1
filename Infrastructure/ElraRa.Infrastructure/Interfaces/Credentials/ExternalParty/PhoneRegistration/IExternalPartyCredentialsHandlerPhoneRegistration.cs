namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    /// <summary>Sign-in of a registered phone for a resident or a device.</summary>
    public interface IExternalPartyCredentialsHandlerPhoneRegistration
    {
        ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto inputParameters);

        IExternalPartyPhoneRegistrationConfigurationParameters GetConfigurationParameters();
    }
}
