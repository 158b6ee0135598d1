/*
 * Represents a filter row with a description and a ClassName string, related to SubscriberFilters
 * rows and to Subscribers. The constructor starts both collections empty.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Filter - table "filters" part of EUP Subscriber.
    /// </summary>
    public class Filters
    {
        public Filters()
        {
            this.SubscriberFilters = new HashSet<SubscriberFilters>();
            this.Subscribers = new HashSet<Subscribers>();
        }

        public int Id { get; set; }
        public string Description { get; set; }
        public string ClassName { get; set; }

        public virtual ICollection<SubscriberFilters> SubscriberFilters { get; set; }
        public virtual ICollection<Subscribers> Subscribers { get; set; }
    }
}
