namespace ElraRa.Infrastructure.Sms
{
    /// <summary>
    /// Registers the SMS providers found in a folder's assemblies and hands them out by name.
    /// </summary>
    public interface ICustomSmsProviderLoader
    {
        ICustomSmsSender GetDefault();

        ICustomSmsSender GetCustomProvider(string smsProviderIdentifier);

        void HandleIocRegisterations(string dllsPath);
    }
}
