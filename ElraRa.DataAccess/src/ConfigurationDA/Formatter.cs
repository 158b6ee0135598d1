/*
 * Formatter row with a class name and an integer type; it keeps two separate Subscriber
 * collections, one for each relationship a subscriber has to a formatter.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class Formatter
{
    public int Id { get; set; }

    public string Description { get; set; }

    public string ClassName { get; set; }

    public int FormatterType { get; set; }

    public virtual ICollection<Subscriber> Subscribers { get; set; } = new HashSet<Subscriber>();

    public virtual ICollection<Subscriber> Subscribers1 { get; set; } = new HashSet<Subscriber>();
}
