/*
 * Fields shared by external system events for one account: the system name, the event type, the
 * event date and server time each in local and UTC form, and an optional BitValue.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.KafkaEvents;


public interface IExternalSystemEvent
{
    string AccountNumber { get; set; }
    string ExternalSystemName { get; set; }
    ExternalSystemEventTypesEnum EventType { get; set; }
    DateTime EventDate { get; set; }
    DateTime EventUtcDate { get; set; }
    DateTime ServerTime { get; set; }
    DateTime ServerUtcTime { get; set; }
    int? BitValue { get; set; }
}
