/*
 * Filters for a history query: an optional amount, and lists of device, event and user ids.
 */
namespace ElraRa.Infrastructure.Entites
{
    public class HistoryFilters
    {
        public int? Amount { get; set; }
        public IEnumerable<string> DeviceIds { get; set; }
        public IEnumerable<string> EventCodes { get; set; }
        public IEnumerable<string> UserIds { get; set; }
    }
}
