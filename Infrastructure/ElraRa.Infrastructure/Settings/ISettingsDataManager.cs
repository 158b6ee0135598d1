/*
 * Lookups of languages, countries and time zones, each scoped by panel type code; the language and
 * country filters are optional.
 */
namespace ElraRa.Infrastructure.Settings
{
    public interface ISettingsDataManager
    {
        Language GetLanguageByCulture(string cultureName, int panelTypeCode);
        IList<Language> GetLanguages(int panelTypeCode);
        IList<Country> GetCountries(int? languageCode, int panelTypeCode);
        IList<TimeZoneData> GetTimeZones(int? languageCode, int? countryId, int panelTypeCode);
    }
}
