/*
 * Names a transmitter by description and class name and keeps two separate collections of
 * subscribers.
 */
using System.Collections.Generic;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class Transmitter
{
    public int Id { get; set; }

    public string Description { get; set; }

    public string ClassName { get; set; }

    public virtual ICollection<Subscriber> Subscribers { get; set; } = new HashSet<Subscriber>();

    public virtual ICollection<Subscriber> Subscribers1 { get; set; } = new HashSet<Subscriber>();
}
