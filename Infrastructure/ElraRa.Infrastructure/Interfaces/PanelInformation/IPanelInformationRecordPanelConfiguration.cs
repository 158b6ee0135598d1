/*
 * Panel configuration taken from a record. The report intervals, test period and fall-clearing
 * flag are nullable, so each can be absent; the communication-module sets come with them.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    public interface IPanelInformationRecordPanelConfiguration
    {
        int? ActivityReportIntervalMinutes { get; set; }
        int? NoActivityReportInterval { get; set; }
        int? PeriodicTestPeriod { get; set; }
        bool? ClearPossibleFallFromSameActivityType { get; set; }
        IPanelInformationRecordCommunicationModules CommunicationModules { get; set; }
    }
}
