namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration
{
    public interface IExternalPartyCredentialsHandlerPhoneRegistration
    {
    }
}
