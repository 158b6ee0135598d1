/*
 * History copy of a BatchCommandReferences row, linked by BatchCommandReferencesId and repeating
 * BatchId, with a single CreatedDate and no navigation properties or child collections.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandReferencesHistory
    {
        public int Id { get; set; }
        public Guid BatchId { get; set; }
        public int BatchCommandReferencesId { get; set; }
        public string CommandType { get; set; } = null!;
        public string FileName { get; set; } = null!;
        public string FilePath { get; set; } = null!;
        public string Status { get; set; } = null!;
        public string Description { get; set; } = null!;
        public int CreatedBy { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
