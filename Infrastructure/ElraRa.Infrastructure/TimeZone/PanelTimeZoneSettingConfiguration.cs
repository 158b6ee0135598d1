/*
 * Carries a new time zone id and two flags: whether the panel supports time zones and whether an
 * update is needed.
 */
namespace ElraRa.Infrastructure.TimeZone
{
    public class PanelTimeZoneSettingConfiguration
    {
        public int NewTimeZoneId { get; set; }
        public bool IsPanelSupprtTimeZone { get; set; }
        public bool IsUpdateTimeZoneNeeded { get; set; }
    }
}
