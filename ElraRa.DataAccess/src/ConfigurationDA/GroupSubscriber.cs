/*
 * Link row placing one subscriber, reached through its navigation, in a group by GroupId.
 */
namespace ElraRa.DataAccess.ConfigurationDA;

public partial class GroupSubscriber
{
    public int Id { get; set; }

    public int GroupId { get; set; }

    public int SubscriberId { get; set; }

    public virtual Subscriber Subscriber { get; set; }
}
