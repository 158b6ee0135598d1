/*
 * Sends one IxbeNex request and synchronously returns the reply, whose ResponseType tells success
 * from error.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    public interface IExternalPartyRequestDispatcherIxbeNex
    {
        IxbeNexServerResponseBase SendRequest(IxbeNexServerRequestBase request);
    }
}
