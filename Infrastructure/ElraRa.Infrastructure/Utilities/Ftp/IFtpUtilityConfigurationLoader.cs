namespace ElraRa.Infrastructure.Utilities.Ftp
{
    public interface IFtpUtilityConfigurationLoader
    {
        FtpUtilityConfigurationDto GetConfiguration();
    }
}
