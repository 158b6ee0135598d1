using System;

namespace ElraRa.Infrastructure.Enums.ExternalParty
{
    /// <summary>Providers are stored by name; an empty or unknown name reads as Adl.</summary>
    public static class AuthenticationProviderTypesEnumExt
    {
        public static AuthenticationProviderTypesEnum GetAuthenticationProviderTypeFromDataBaseString(string value)
        {
            return Enum.TryParse(value, out AuthenticationProviderTypesEnum provider) ? provider : AuthenticationProviderTypesEnum.Adl;
        }
    }
}
