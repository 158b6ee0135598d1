/*
 * Represents a formatter row with a description, a ClassName string and an integer type.
 * Subscribers relate to it in two separate roles, as formatter and as heartbeat formatter, each
 * with its own collection that the constructor creates empty.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "Formatters" table is a part of Eup Subscriber.
    /// </summary>
    public class Formatters
    {
        public Formatters()
        {
            this.SubscribersFormatter = new HashSet<Subscribers>();
            this.SubscribersHeartbeatFormatter = new HashSet<Subscribers>();
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public string ClassName { get; set; }
        public int FormatterType { get; set; }

        public virtual ICollection<Subscribers> SubscribersFormatter { get; set; }
        public virtual ICollection<Subscribers> SubscribersHeartbeatFormatter { get; set; }
    }
}
