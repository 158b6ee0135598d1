/*
 * Addresses a system parameter by caller name, caller identifier and parameter key; both caller
 * parts default to default.
 */
namespace ElraRa.Infrastructure.SystemParameters
{
    public class SystemParameterKey
    {
        public const string CallerNameDefault = "default";
        public const string CallerIdentifierDefault = "default";

        public SystemParameterKey()
        {
        }

        /// <summary>
        /// The third parameter shadows the CallerName property, so CallerIdentifier takes the third
        /// argument while this.CallerName takes the second; new SystemParameterKey("P", "G", "C")
        /// prints as G/C/P, and new SystemParameterKey("P", "G") prints as G/default/P.
        /// </summary>
        public SystemParameterKey(string parameterKey, string callerName = CallerNameDefault, string CallerName = CallerIdentifierDefault)
        {
            ParameterKey = parameterKey;
            this.CallerName = callerName;
            CallerIdentifier = CallerName;
        }

        public string ParameterKey { get; set; }
        public string CallerName { get; set; }
        public string CallerIdentifier { get; set; }

        public override string ToString() => $"{CallerName}/{CallerIdentifier}/{ParameterKey}";
    }
}
