/*
 * Time zone storage contract. It maps between numeric time zone ids and Olson (IANA) names, finds
 * a panel's zone by panel id or by panel account, and reads or replaces the zones a vendor offers.
 * The language parameters default to 1, and the int? lookups can return no id.
 */
using ElraRa.Infrastructure.TimeZone;

namespace ElraRa.Infrastructure.Interfaces.TimeZone
{
    public interface ITimeZoneServiceDataAccess
    {
        int? GetTimeZoneIdByOlsonId(string timeZoneName);

        string GetOlsonIdByTimeZoneId(int timeZoneId);

        int? GetPanelTimeZoneId(int panelId);
        int? GetPanelTimeZoneIdByPanelAccount(int panelAccount);
        bool CheckTimeZoneForVendor(int vendorId, int timeZoneId);
        List<TimeZoneDto> GetTimeZonesForVendor(int vendorId, int languageId = 1, int defaultLanguageId = 1);
        void AddOrUpdateTimeZonesForVendor(int vendorId, List<TimeZoneDto> timeZones);
        TimeZoneDto GetDefaultTimeZoneForVendor(int vendorId, int languageId = 1, int defaultLanguageId = 1);
        List<TimeZoneDto> GetAllTimeZones(int languageId = 1, int defaultLanguageId = 1);
    }
}
