/*
 * The two download types a config file push can use: PushConfig (0) and PushConfigFile (1).
 */
namespace ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation
{
    public enum FileDownloadTypes
    {
        PushConfig,
        PushConfigFile
    }
}
