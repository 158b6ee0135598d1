namespace ElraRa.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// The FTP manager timer jobs; each selects its own batch files; the *Job names are other spellings of the same members.
    /// </summary>
    public enum FtpManagerJobTypesEnum
    {
        FileUpdater,
        FileCleaner,
        Setter,
        FileUpdaterJob = FileUpdater,
        FileCleanerJob = FileCleaner,
        FileSetterJob = Setter
    }
}
