/*
 * The contract for one located activity event in the day-story report. StartTime is required,
 * while EndTime and UnknownLocationThreshold can be null. IClusterData extends it.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;


public interface IEventData
{
    int Id { get; set; }
    int DeviceId { get; set; }
    DateTime StartTime { get; set; }
    DateTime? EndTime { get; set; }
    ActvtTypes LogicalLocation { get; set; }
    LogicalActivityTypesEnum LogicalActivity { get; set; }
    string DeviceLabel { get; set; }
    int RoomId { get; set; }
    int? UnknownLocationThreshold { get; set; }
}
