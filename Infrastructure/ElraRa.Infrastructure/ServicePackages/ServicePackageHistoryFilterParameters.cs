/*
 * Filter for service-package history: a set of panel ids and an optional from date and to date.
 */
namespace ElraRa.Infrastructure.ServicePackages
{
    public class ServicePackageHistoryFilterParameters
    {
        public IEnumerable<int> PanelIds { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
