/*
 * Attaches a filter to a subscriber with an Order value, referencing both the Filters and
 * Subscribers rows.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class SubscriberFilters
    {
        public int Id { get; set; }
        public int SubscriberId { get; set; }
        public int FilterId { get; set; }
        public int Order { get; set; }

        public virtual Filters Filter { get; set; }
        public virtual Subscribers Subscriber { get; set; }
    }
}
