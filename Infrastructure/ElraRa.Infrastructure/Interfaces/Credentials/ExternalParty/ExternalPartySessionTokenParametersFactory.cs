/*
 * The lookup key is the enum member's name as a string, so a registration must use that exact
 * text. Each call asks the container again, so the lifetime of what comes back follows its
 * registration.
 */
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty
{
    /// <summary>Resolves the session-token parameters registered under the provider's name.</summary>
    public static class ExternalPartySessionTokenParametersFactory
    {
        public static IExternalPartySessionTokenParameters Get(AuthenticationProviderTypesEnum provider)
        {
            return IocManager.Instance.Resolve<IExternalPartySessionTokenParameters>(provider.ToString());
        }
    }
}
