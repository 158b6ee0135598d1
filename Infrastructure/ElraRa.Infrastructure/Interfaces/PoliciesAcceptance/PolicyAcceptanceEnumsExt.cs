/*
 * Converts the acceptance enums to and from their database text. The text is the member name,
 * unchanged, in both directions.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public static class PolicyAcceptanceEnumsExt
    {
        public static string ToDataBaseString(this PoliciesAcceptanceTypesEnum value) => value.ToString();

        public static string ToDataBaseString(this PolicyAcceptanceClientTypeEnum value) => value.ToString();

        public static string ToDataBaseString(this EulaAcceptanceParameterTypesEnum value) => value.ToString();

        /// <summary>
        /// Enum.Parse here is case-sensitive. An unknown name throws ArgumentException and null
        /// throws ArgumentNullException. A numeric string such as "5" parses even when no member
        /// has that value.
        /// </summary>
        public static EulaAcceptanceParameterTypesEnum ToEulaAcceptanceParameterTypeFromDataBaseString(this string value) => (EulaAcceptanceParameterTypesEnum)Enum.Parse(typeof(EulaAcceptanceParameterTypesEnum), value);
    }
}
