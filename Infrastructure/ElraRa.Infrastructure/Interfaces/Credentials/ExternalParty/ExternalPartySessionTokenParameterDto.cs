/*
 * Immutable key-value pair for a session-token parameter: the key is an enum, the value a string,
 * and both are set only in the constructor.
 */
using ElraRa.Infrastructure.Enums.ExternalParty;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty
{
    public class ExternalPartySessionTokenParameterDto
    {
        public ExternalPartySessionTokenParameterDto(ExternalPartySessionTokenParameterTypesEnum key, string value)
        {
            Key = key;
            Value = value;
        }

        public ExternalPartySessionTokenParameterTypesEnum Key { get; }
        public string Value { get; }
    }
}
