/*
 * An immutable key-value pair for one acceptance parameter. Both parts are fixed in the
 * constructor, and the value is not checked, so it can be null.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public class PolicyAcceptanceDataAdditionalDataParameterDto
    {
        public PolicyAcceptanceDataAdditionalDataParameterDto(EulaAcceptanceParameterTypesEnum key, string value)
        {
            Key = key;
            Value = value;
        }

        public EulaAcceptanceParameterTypesEnum Key { get; }
        public string Value { get; }
    }
}
