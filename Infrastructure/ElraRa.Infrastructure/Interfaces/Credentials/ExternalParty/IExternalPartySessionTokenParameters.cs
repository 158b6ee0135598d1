using ElraRa.Infrastructure.Enums.ExternalParty;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty
{
    public interface IExternalPartySessionTokenParameters
    {
        AuthenticationProviderTypesEnum AuthenticationProvider { get; }
        ExternalPartySessionTokenParameterDtoCollection ToSessionTokenParameterDtoCollection();
        void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection);
    }
}
