/*
 * Plain implementation of IPanelData; the intervals, test period and time zone stay null and the
 * flag false until set.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelData : IPanelData
    {
        public DateTime? LastActivityFileReceivedUtc { get; set; }
        public int? NoActivityReportInterval { get; set; }
        public int? ActivityReportInterval { get; set; }
        public int? PeriodicTestPeriod { get; set; }
        public bool ClearPossibleFallFromSameActivityType { get; set; }
        public int? TimeZoneId { get; set; }
    }
}
