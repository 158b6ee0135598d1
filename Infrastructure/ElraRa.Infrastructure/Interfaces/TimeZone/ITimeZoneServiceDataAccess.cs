namespace ElraRa.Infrastructure.Interfaces.TimeZone
{
    public interface ITimeZoneServiceDataAccess
    {
        int? GetTimeZoneIdByOlsonId(string timeZoneName);

        string GetOlsonIdByTimeZoneId(int timeZoneId);

        int? GetPanelTimeZoneId(int panelId);
    }
}
