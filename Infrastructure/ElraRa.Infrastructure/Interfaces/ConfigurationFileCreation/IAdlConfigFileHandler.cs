/*
 * Creates a config file for an account and returns a string. It also sends FTP commands for a
 * named file in a numbered batch with the chosen download type, returning a bool.
 */
namespace ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation
{
    public interface IAdlConfigFileHandler
    {
        string InitConfigFile(string accountIdentifier);

        bool SendFtpCommands(string accountIdentifier, string fileName, int batchIdentifier, FileDownloadTypes downloadType);
    }
}
