/*
 * Application record, keyed by a Guid, with a name, an optional description and its memberships.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class Applications
    {
        /// <summary>
        /// Memberships starts as an empty HashSet, so members can be added to a new instance
        /// without a null check.
        /// </summary>
        public Applications()
        {
            Memberships = new HashSet<Memberships>();
        }

        public string ApplicationName { get; set; } = null!;
        public System.Guid ApplicationId { get; set; }
        public string? Description { get; set; }

        public virtual ICollection<Memberships> Memberships { get; set; }
    }
}
