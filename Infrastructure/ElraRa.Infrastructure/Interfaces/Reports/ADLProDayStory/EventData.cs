/*
 * A plain implementation of one located activity event in the day-story report. It holds the
 * device, room, logical location and activity, a required start and an optional end. ClusterData
 * derives from it.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class EventData : IEventData
{
    public int Id { get; set; }
    public int DeviceId { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public ActvtTypes LogicalLocation { get; set; }
    public LogicalActivityTypesEnum LogicalActivity { get; set; }
    public string DeviceLabel { get; set; }
    public int RoomId { get; set; }
    public int? UnknownLocationThreshold { get; set; }
}
