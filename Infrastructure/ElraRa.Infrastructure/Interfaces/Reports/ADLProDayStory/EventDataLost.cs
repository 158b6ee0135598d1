/*
 * One data-lost period row: its row type, a start and an optional end, and the device, room,
 * location and activity before the period. The previous device and room ids can be null; the
 * previous location and activity cannot.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class EventDataLost : IEventDataLost
{
    public int Id { get; set; }
    public DataLostPeriodTypes RowType { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public int? PreviousDeviceId { get; set; }
    public int? PreviousRoomId { get; set; }
    public ActvtTypes PreviousLogicalLocation { get; set; }
    public LogicalActivityTypesEnum PreviousLogicalActivity { get; set; }
}
