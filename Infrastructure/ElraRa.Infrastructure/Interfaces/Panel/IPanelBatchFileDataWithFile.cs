/*
 * Batch file data that carries a file, exposing its content status and its content as text.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchFileDataWithFile : IBasePanelBatchFileData
    {
        BatchFileContentStatus GetStatus();

        string ContentAsString();
    }
}
