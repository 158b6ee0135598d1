/*
 * Declares the paired-device sign-in calls: Authenticate maps the input DTO to a token result,
 * HandleSuccessLogin turns an IDeviceAdl into a SessionToken, and GetConfigurationParameters
 * exposes this flow's configuration type.
 */
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Device;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice
{
    /// <summary>Sign-in of a paired device.</summary>
    public interface IExternalPartyCredentialsHandlerWithDevice
    {
        ExternalPartyCredentialsHandlerOutputParametersWithDeviceDto Authenticate(ExternalPartyCredentialsHandlerInputParametersWithDeviceDto inputParameters);

        SessionToken HandleSuccessLogin(IDeviceAdl device);

        IExternalPartyWithDeviceConfigurationParameters GetConfigurationParameters();
    }
}
