/*
 * Converts session-token parameter keys to and from stored text by member name, so a key
 * round-trips through ToDataBaseString and back.
 */
using System;

namespace ElraRa.Infrastructure.Enums.ExternalParty
{
    /// <summary>Session-token parameter keys are stored by name.</summary>
    public static class ExternalPartySessionTokenParameterTypesEnumExt
    {
        public static string ToDataBaseString(this ExternalPartySessionTokenParameterTypesEnum value)
        {
            return value.ToString();
        }

        public static ExternalPartySessionTokenParameterTypesEnum ToExternalPartySessionTokenParameterTypeFromDataBaseString(this string value)
        {
            // Case-sensitive; throws on null or an unknown name such as "expirationSeconds", with
            // no fallback value.
            return (ExternalPartySessionTokenParameterTypesEnum)Enum.Parse(typeof(ExternalPartySessionTokenParameterTypesEnum), value);
        }
    }
}
