/*
 * Batch file data for a configuration file, combining the file and content contracts.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchFileDataConfigurationFile : IPanelBatchFileDataWithFile, IBatchFileContentData
    {
    }
}
