namespace ElraRa.Infrastructure.Tracing
{
    /// <summary>What the trace aspect may record of a setting: credentials in full, confidential ones masked.</summary>
    public static class ConfigurationHelper
    {
        public const string TRACE_CREDENTIAL_READ_WRITE_PARAMETERS = "Credential";
        public const string TRACE_CONFIDENTIAL_CREDENTIAL_READ_WRITE_PARAMETERS = "ConfidentialCredential";
    }
}
