/*
 * Links a subscriber to a filter by their ids, with an order value for the link.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public class EupSubscriberFilters
    {
        public int Id { get; set; }

        public int SubscriberId { get; set; }

        public int FilterId { get; set; }

        public int Order { get; set; }
    }
}
