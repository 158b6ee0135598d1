/*
 * File content stored for one batch command reference, kept as a string together with its file
 * status and type.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchFileContents
    {
        public int Id { get; set; }
        public int BatchCommandReferenceId { get; set; }
        public string FileStatus { get; set; } = null!;
        /// <summary>
        /// The whole content sits in one string property, so loading a row holds the full file in
        /// memory.
        /// </summary>
        public string FileContent { get; set; } = null!;
        public string FileType { get; set; } = null!;
        public DateTime CreatedDate { get; set; }

        public virtual BatchCommandReferences BatchCommandReference { get; set; } = null!;
    }
}
