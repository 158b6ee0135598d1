/*
 * Authenticate turns the code DTO into a token and redirect URLs, and GetConfigurationParameters
 * exposes the IxbeNex client settings.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex
{
    /// <summary>Sign-in with an IxbeNex authorization code.</summary>
    public interface IExternalPartyCredentialsHandlerIxbeNex
    {
        ExternalPartyCredentialsHandlerOutputParametersIxbeNexDto Authenticate(ExternalPartyCredentialsHandlerInputParametersIxbeNexDto inputParameters);

        IExternalPartyIxbeNexConfigurationParameters GetConfigurationParameters();
    }
}
