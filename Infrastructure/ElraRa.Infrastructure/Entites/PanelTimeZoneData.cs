using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Entites
{
    /// <summary>
    /// A time zone as a panel's time-zone command carries it.
    /// </summary>
    public class PanelTimeZoneData
    {
        public int Id { get; set; }
        public int TimeZoneOffSet { get; set; }
        public int DayLightSavingOffSet { get; set; }
        public DateTime SwitchDate { get; set; }
        public TimeZoneOperationType OperationType { get; set; }
    }
}
