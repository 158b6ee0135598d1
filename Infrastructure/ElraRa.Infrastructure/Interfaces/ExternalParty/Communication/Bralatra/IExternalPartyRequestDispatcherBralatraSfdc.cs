/*
 * Sends one Bralatra SFDC request and synchronously returns its reply as a response object.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public interface IExternalPartyRequestDispatcherBralatraSfdc
    {
        BralatraSfdcServerResponseBase SendRequest(BralatraSfdcServerRequestBase request);
    }
}
