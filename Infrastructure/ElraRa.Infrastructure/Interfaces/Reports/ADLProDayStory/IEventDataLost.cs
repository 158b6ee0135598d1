/*
 * The contract for one data-lost period row. Its end and its previous device and room ids can be
 * null; its previous location and activity cannot.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;


public interface IEventDataLost
{
    int Id { get; set; }
    DataLostPeriodTypes RowType { get; set; }
    DateTime StartTime { get; set; }
    DateTime? EndTime { get; set; }
    int? PreviousDeviceId { get; set; }
    int? PreviousRoomId { get; set; }
    ActvtTypes PreviousLogicalLocation { get; set; }
    LogicalActivityTypesEnum PreviousLogicalActivity { get; set; }
}
