/*
 * Session-token parameters for IxbeNex, adding an expiration time in seconds.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex
{
    public interface IExternalPartySessionTokenParametersIxbeNex : IExternalPartySessionTokenParameters
    {
        int ExpirationSeconds { get; set; }
    }
}
