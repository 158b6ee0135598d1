/*
 * Step count for one part of an hour for a panel device, stamped in panel and server time, each
 * both local and UTC.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel;

public interface IResidentHourlyStep
{
    int Id { get; set; }
    int PanelId { get; set; }
    DateTime DailyHour { get; set; }
    int MinutePartOfHour { get; set; }
    /// <summary>
    /// Nullable, so an hour slot can be stored without a step count.
    /// </summary>
    int? StepCount { get; set; }
    DateTime PanelTime { get; set; }
    DateTime PanelUTCTime { get; set; }
    DateTime ServerTime { get; set; }
    DateTime ServerUTCTime { get; set; }
    DateTime? UpdatedUTC { get; set; }
    int DeviceNumber { get; set; }
    int? DeviceFamily { get; set; }
    string DeviceRowId { get; set; }
}
