/*
 * Batch file data for an RSU file, adding the RSU file type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchFileDataRsu : IPanelBatchFileDataWithFile, IBatchFileContentData
    {
        RsuFileTypesEnum FileType { get; set; }
    }
}
