namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex
{
    public interface IExternalPartyCredentialsHandlerIxbeNex
    {
    }
}
