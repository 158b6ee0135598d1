/*
 * Key/value attribute attached to an alert row through AlertId, which is also reachable through
 * the ActvtAlrtStsTbl navigation property.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertAttributes
    {
        public Guid Id { get; set; }
        public int AlertId { get; set; }
        /// <summary>
        /// The null! initializer only silences nullable warnings; the string is still null until a
        /// value is assigned.
        /// </summary>
        public string AttributeKey { get; set; } = null!;
        public string AttributeValue { get; set; } = null!;

        public virtual ActvtAlrtStsTbl ActvtAlrtStsTbl { get; set; } = null!;
    }
}
