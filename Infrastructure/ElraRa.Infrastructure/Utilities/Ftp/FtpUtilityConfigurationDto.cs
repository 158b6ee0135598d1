namespace ElraRa.Infrastructure.Utilities.Ftp
{
    /// <summary>
    /// The FTP server the panels download their files from (system parameter FtpConfiguration, a JSON array).
    /// </summary>
    public class FtpUtilityConfigurationDto
    {
        public string Host { get; set; }

        public int Port { get; set; } = 21;

        public string UserName { get; set; }

        public string Password { get; set; }

        public string RemotePath { get; set; }
    }
}
