/*
 * Token cache for the Bralatra SFDC service: TryGetToken and GetToken read a token,
 * InvalidateToken drops it, and the configuration is also exposed.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra
{
    public interface IExternalPartyAuthenticationCacheBralatraSfdc
    {
        string TryGetToken();
        string GetToken();
        void InvalidateToken();
        IExternalPartyBralatraSfdcConfigurationParameters GetConfigurationParameters();
    }
}
