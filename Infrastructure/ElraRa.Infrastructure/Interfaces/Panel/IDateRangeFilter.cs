/*
 * A date range with from and to bounds, used by IBatchesFilter.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDateRangeFilter
    {
        DateTime FromDate { get; set; }

        DateTime ToDate { get; set; }
    }
}
