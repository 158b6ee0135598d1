/*
 * Filter row naming a class by ClassName, with the subscribers that use it and the
 * subscriber-filter links that reference it.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class Filter
{
    public int Id { get; set; }

    public string Description { get; set; }

    public string ClassName { get; set; }

    public virtual ICollection<Subscriber> Subscribers { get; set; } = new HashSet<Subscriber>();

    public virtual ICollection<SubscriberFilter> SubscriberFilters { get; set; } = new HashSet<SubscriberFilter>();
}
