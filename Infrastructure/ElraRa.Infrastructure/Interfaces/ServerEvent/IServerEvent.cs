/*
 * One server event: an optional panel id, account, device, event type and alert raw id, plus four
 * timestamps (local, UTC, server and server UTC).
 */
namespace ElraRa.Infrastructure.Interfaces.ServerEvent;

public interface IServerEvent
{
    int? PanelId { get; set; }
    string Account { get; set; }
    string DeviceId { get; set; }
    string EventType { get; set; }
    DateTime LocalTime { get; set; }
    DateTime UtcTime { get; set; }
    DateTime ServerTime { get; set; }
    DateTime ServerUtcTime { get; set; }
    Guid AlertRawId { get; set; }
}
