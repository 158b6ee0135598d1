/*
 * Key/value argument belonging to a batch command reference; each row also carries a
 * CommandArgumentGuid.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandAttributes
    {
        public int Id { get; set; }
        public int BatchCommandReferenceId { get; set; }
        public string AttributeKey { get; set; } = null!;
        public string AttributeValue { get; set; } = null!;
        /// <summary>
        /// A non-nullable Guid, so an unset value is Guid.Empty rather than null.
        /// </summary>
        public Guid CommandArgumentGuid { get; set; }

        public virtual BatchCommandReferences BatchCommandReference { get; set; } = null!;
    }
}
