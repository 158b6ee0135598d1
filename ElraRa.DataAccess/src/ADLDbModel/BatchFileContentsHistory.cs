/*
 * History copy of a BatchFileContents row, linked by BatchFileContentsId, keeping status, type and
 * content without a navigation property.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchFileContentsHistory
    {
        public int Id { get; set; }
        public int BatchFileContentsId { get; set; }
        public string FileStatus { get; set; } = null!;
        public string FileContent { get; set; } = null!;
        public string FileType { get; set; } = null!;
        public DateTime CreatedDate { get; set; }
    }
}
