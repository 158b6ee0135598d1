/*
 * Session-token parameters for Bralatra SFDC, adding an external user id to the shared contract.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra
{
    public interface IExternalPartySessionTokenParametersBralatraSfdc : IExternalPartySessionTokenParameters
    {
        string ExternalUserId { get; set; }
    }
}
