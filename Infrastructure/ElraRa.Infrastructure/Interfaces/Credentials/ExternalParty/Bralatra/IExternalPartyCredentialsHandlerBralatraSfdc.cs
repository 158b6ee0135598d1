/*
 * Authenticate turns the input DTO into an output DTO, and GetConfigurationParameters exposes the
 * settings. CanHandle returns a bool for a session user, and ChangePassword takes the same session
 * user type along with the current and new password.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra
{
    /// <summary>Sign-in and password change at the Bralatra SFDC service.</summary>
    public interface IExternalPartyCredentialsHandlerBralatraSfdc
    {
        ExternalPartyCredentialsHandlerOutputParametersBralatraSfdcDto Authenticate(ExternalPartyCredentialsHandlerInputParametersBralatraSfdcDto inputParameters);

        IExternalPartyBralatraSfdcConfigurationParameters GetConfigurationParameters();

        void ChangePassword(IAdlSessionUser sessionUser, string currentPassword, string newPassword);

        bool CanHandle(IAdlSessionUser sessionUser);
    }
}
