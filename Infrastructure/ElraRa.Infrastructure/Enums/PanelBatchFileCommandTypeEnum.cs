/*
 * Batch file entry kinds: Rsu 0, Command 1, ConfigurationFile 2.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum PanelBatchFileCommandTypeEnum
    {
        Rsu,
        Command,
        ConfigurationFile
    }
}
