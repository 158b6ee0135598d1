/*
 * Read-only access to a Bralatra SFDC OAuth token string.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public interface IBralatraSfdcServerOauthValues
    {
        string Token { get; }
    }
}
