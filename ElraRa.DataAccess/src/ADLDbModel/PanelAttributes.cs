/*
 * Entity row storing one key and value attribute for a panel, identified by a Guid, linked to its
 * CpTbl row through PanelId.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class PanelAttributes
    {
        public Guid Id { get; set; }
        public int PanelId { get; set; }
        public string AttributeKey { get; set; }
        public string AttributeValue { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual CpTbl Panel { get; set; }
    }
}
