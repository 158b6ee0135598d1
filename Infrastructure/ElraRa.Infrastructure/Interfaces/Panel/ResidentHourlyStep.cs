/*
 * Holds one step-count reading for a panel at a part of an hour. It carries panel and server times
 * in local and UTC forms, an optional update time, and the device's number, family and row id;
 * StepCount may be null.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel;

public class ResidentHourlyStep : IResidentHourlyStep
{
    public int Id { get; set; }
    public int PanelId { get; set; }
    public DateTime DailyHour { get; set; }
    public int MinutePartOfHour { get; set; }
    public int? StepCount { get; set; }
    public DateTime PanelTime { get; set; }
    public DateTime PanelUTCTime { get; set; }
    public DateTime ServerTime { get; set; }
    public DateTime ServerUTCTime { get; set; }
    public DateTime? UpdatedUTC { get; set; }
    public int DeviceNumber { get; set; }
    public int? DeviceFamily { get; set; }
    public string DeviceRowId { get; set; }
}
