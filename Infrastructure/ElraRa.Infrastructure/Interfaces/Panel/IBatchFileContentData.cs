/*
 * Batch file content with a status, filled by parsing a string through LoadFromString.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBatchFileContentData
    {
        BatchFileContentStatus BatchFileContentStatus { get; set; }

        void LoadFromString(string content);
    }
}
