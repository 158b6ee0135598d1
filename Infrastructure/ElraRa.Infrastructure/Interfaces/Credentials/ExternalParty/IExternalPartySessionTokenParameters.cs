/*
 * Provider-specific session-token data. It names its provider, turns itself into a parameter
 * collection and loads itself back from one, and validates the token of a session user.
 */
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty
{
    public interface IExternalPartySessionTokenParameters
    {
        AuthenticationProviderTypesEnum AuthenticationProvider { get; }
        ExternalPartySessionTokenParameterDtoCollection ToSessionTokenParameterDtoCollection();
        void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection);
        void ValidateToken(IAdlSessionUser sessionUser);
    }
}
