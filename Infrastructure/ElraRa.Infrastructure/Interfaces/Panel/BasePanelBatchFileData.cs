/*
 * Stored details of a panel batch file: its GUID and database id, file path and name, description,
 * modifying user, created and updated dates, reference status, command type, and the panels the
 * batch targets.
 */
using ElraRa.Infrastructure.Entites.BatchFiles;
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class BasePanelBatchFileData : IBasePanelBatchFileData
    {
        public Guid BatchId { get; set; }
        public int DbId { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public string ModifiedByUserName { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime UpdatedDate { get; set; }
        public BatchCommandReferencesStatus BatchCommandReferencesStatus { get; set; }
        public PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }
        /// <summary>
        /// Starts as a new BatchPanelsCollection, so a batch built in code has a collection to
        /// fill; the setter can still replace it.
        /// </summary>
        public IBatchPanelsCollection BatchPanelsCollection { get; set; } = new BatchPanelsCollection();
    }
}
