namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra
{
    public interface IExternalPartyCredentialsHandlerBralatraSfdc
    {
    }
}
