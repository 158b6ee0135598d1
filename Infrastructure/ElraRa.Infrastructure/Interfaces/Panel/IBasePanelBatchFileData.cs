/*
 * A contract for a panel batch file: batch GUID and database id, file path and name, description,
 * modifying user, created and updated dates, reference status, command type and the targeted
 * panels collection.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBasePanelBatchFileData
    {
        Guid BatchId { get; set; }

        int DbId { get; set; }

        string FilePath { get; set; }

        string FileName { get; set; }

        string Description { get; set; }

        string ModifiedByUserName { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime UpdatedDate { get; set; }

        BatchCommandReferencesStatus BatchCommandReferencesStatus { get; set; }

        PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }

        IBatchPanelsCollection BatchPanelsCollection { get; set; }
    }
}
