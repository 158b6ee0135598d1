namespace ElraRa.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The FTP manager timer jobs; each selects its own batch files.
    /// </summary>
    public enum FtpManagerJobTypesEnum
    {
        FileUpdater,
        FileCleaner,
        Setter
    }
}
