/*
 * Links one subscriber to one filter with an integer Order, by id and by navigation.
 */
#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class SubscriberFilter
{
    public int Id { get; set; }

    public int SubscriberId { get; set; }

    public int FilterId { get; set; }

    public int Order { get; set; }

    public virtual Filter Filter { get; set; }

    public virtual Subscriber Subscriber { get; set; }
}
