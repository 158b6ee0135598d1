namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice
{
    public interface IExternalPartyCredentialsHandlerWithDevice
    {
    }
}
