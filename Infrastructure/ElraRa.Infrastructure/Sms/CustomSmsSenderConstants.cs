namespace ElraRa.Infrastructure.Sms
{
    public static class CustomSmsSenderConstants
    {
        /// <summary>
        /// The default provider's registration name: its class name, as the loader registers it.
        /// </summary>
        public const string RegistrationIdentifierDefault = "CustomSmsSenderDefault";
    }
}
