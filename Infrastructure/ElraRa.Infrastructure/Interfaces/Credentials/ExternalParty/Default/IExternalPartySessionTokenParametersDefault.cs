/*
 * Session-token parameters for the default provider, adding nothing to the shared contract.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Default
{
    public interface IExternalPartySessionTokenParametersDefault : IExternalPartySessionTokenParameters
    {
    }
}
