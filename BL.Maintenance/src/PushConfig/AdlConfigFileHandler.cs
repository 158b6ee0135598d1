/*
 * Writes an account's rules set as a JSON file under the service root's ConfigFiles folder and
 * later uploads that file by FTP. InitConfigFile must run first: the name it returns is what
 * SendFtpCommands uses to find the local file and to name the remote one.
 */
using System.Net;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities.Ftp;
using ElraRa.Infrastructure.Utilities.Service;
using Newtonsoft.Json;

namespace BL.Maintenance.PushConfig
{
    /// <summary>
    /// Writes a panel's configuration file (its current rules set, as JSON) and uploads it to the configured FTP server,
    /// where the panel downloads it.
    /// </summary>
    public class AdlConfigFileHandler : IAdlConfigFileHandler
    {
        /// <summary>
        /// Appended both when writing and when uploading, so the local and remote names always
        /// agree.
        /// </summary>
        private const string FileExtension = ".json";
        private readonly Logger _logger = new Logger(typeof(AdlConfigFileHandler), ElraRaLogicalUnit.BL_PushConfigComponents);
        private readonly IFtpUtilityConfigurationLoader _ftpUtilityConfigurationLoader;

        public AdlConfigFileHandler(IFtpUtilityConfigurationLoader ftpUtilityConfigurationLoader)
        {
            _ftpUtilityConfigurationLoader = ftpUtilityConfigurationLoader;
        }

        /// <summary>
        /// Recomputed on each access; CreateDirectory below does nothing when the folder already
        /// exists.
        /// </summary>
        private static string FilesFolder => Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), "ConfigFiles");

        /// <summary>
        /// Returns the file's name without extension: the account and the configuration set id (the rules data access is
        /// resolved when used).
        /// </summary>
        public string InitConfigFile(string accountIdentifier)
        {
            var rules = IocManager.Instance.Resolve<IAdlRulesDataAccess>().GetRules(accountIdentifier, 0);
            // For account "A1" with set id 7 this gives "A1_7", written as A1_7.json and replacing
            // any earlier file of that name.
            var fileName = $"{accountIdentifier}_{rules.ConfigurationSetId}";
            Directory.CreateDirectory(FilesFolder);
            File.WriteAllText(Path.Combine(FilesFolder, fileName + FileExtension), JsonConvert.SerializeObject(rules));
            return fileName;
        }

        /// <summary>
        /// False when no FTP server is configured or the upload fails.
        /// </summary>
        public bool SendFtpCommands(string accountIdentifier, string fileName, int batchIdentifier, FileDownloadTypes downloadType)
        {
            var configuration = _ftpUtilityConfigurationLoader.GetConfiguration();
            if (configuration == null)
            {
                return false;
            }

            try
            {
                // With RemotePath "/cfg" and name "A1_7" the target path is /cfg/A1_7.json on the
                // configured host and port.
                var request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", configuration.Host, configuration.Port, $"{configuration.RemotePath}/{fileName}{FileExtension}").Uri);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(configuration.UserName, configuration.Password);
                using (var stream = request.GetRequestStream())
                {
                    // The whole file is read into memory. If InitConfigFile never wrote it, the
                    // read throws, and the catch below returns false.
                    stream.Write(File.ReadAllBytes(Path.Combine(FilesFolder, fileName + FileExtension)));
                }

                // The upload completes only when the response is fetched; a rejection by the
                // server throws here and is caught below.
                using var response = (FtpWebResponse)request.GetResponse();
                _logger.Info(nameof(SendFtpCommands), accountIdentifier, fileName, batchIdentifier, downloadType, response.StatusDescription);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e, nameof(SendFtpCommands), accountIdentifier, fileName, downloadType);
                return false;
            }
        }
    }
}
