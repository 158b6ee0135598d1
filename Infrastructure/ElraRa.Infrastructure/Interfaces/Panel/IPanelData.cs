/*
 * Per-panel settings: the UTC time the last activity file arrived, optional report intervals and
 * periodic test period, a clear-possible-fall flag and an optional time zone id.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelData
    {
        DateTime? LastActivityFileReceivedUtc { get; set; }
        int? NoActivityReportInterval { get; set; }
        int? ActivityReportInterval { get; set; }
        int? PeriodicTestPeriod { get; set; }
        bool ClearPossibleFallFromSameActivityType { get; set; }
        int? TimeZoneId { get; set; }
    }
}
