/*
 * Reads settings lookup data (languages, countries and time zones) by running named stored
 * procedures and turning each row of the returned DataTable into an entity. Every method has the
 * same shape. It logs entry, runs the procedure with its arguments in the order given, and
 * converts the rows. A finally block logs exit whether the call returns or throws. Failures are
 * logged with the method's arguments and rethrown, so callers still see the original exception,
 * and no state is kept between calls.
 */
namespace ElraRa.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using Infrastructure.Entites;
    using Infrastructure.Settings;
    using System.Linq;

    public class SettingsDataAccess : BaseDatabaseObject, ISettingsDataManager
    {
        /// <summary>
        /// Only the first row is used and any further rows are ignored; an empty result gives null
        /// rather than an exception.
        /// </summary>
        public Language GetLanguageByCulture(string cultureName, int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance("GetLanguageByCulture", cultureName, panelTypeCode);

                var dt = DatabaseConnector.ExecuteDataTable("uspGetLanguageByCulture", cultureName, panelTypeCode);

                return dt.Rows.Count > 0 ? Language.CreateLanguageFromDataRow(dt.Rows[0]) : null;

            }
            catch (Exception e)
            {
                _logger.Error(e, "GetLanguageByCulture", cultureName, panelTypeCode);
                // A bare throw rethrows the same exception object with its original stack trace
                // after it has been logged.
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetLanguageByCulture", cultureName, panelTypeCode);
            }
        }


        public IList<Language> GetLanguages(int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance("GetLanguages", panelTypeCode);

                var dt = DatabaseConnector.ExecuteDataTable("uspGetLanguages", panelTypeCode);

                // An empty result gives a new empty list instead of null, so callers can enumerate
                // the result without a null check.
                return dt.Rows.Count > 0 ? dt.Rows.Cast<DataRow>().Select(Language.CreateLanguageFromDataRow).ToList() : new List<Language>();

            }
            catch (Exception e)
            {
                _logger.Error(e, "GetLanguages", panelTypeCode);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetLanguages", panelTypeCode);
            }
        }

        public IList<Country> GetCountries(int? languageCode, int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance("GetCountries", languageCode);

                // A null languageCode is forwarded to the procedure as it is, and the procedure
                // decides what a missing language means.
                var dt = DatabaseConnector.ExecuteDataTable("uspWS_GetCountries", languageCode, panelTypeCode);

                return dt.Rows.Count > 0 ? dt.Rows.Cast<DataRow>().Select(Country.GetCountryFromDataRow).ToList() : new List<Country>();

            }
            catch (Exception e)
            {
                _logger.Error(e, "GetCountries", languageCode);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetCountries", languageCode);
            }
        }

        public IList<TimeZoneData> GetTimeZones(int? languageCode, int? countryId, int panelTypeCode)
        {
            try
            {
                _logger.DebugMethodEntrance("GetTimeZones", languageCode, countryId, panelTypeCode);

                // languageCode and countryId may be null, and they go to the procedure with
                // panelTypeCode in this order.
                var dt = DatabaseConnector.ExecuteDataTable("uspWS_GetTimeZones", languageCode, countryId, panelTypeCode);

                return dt.Rows.Count > 0 ? dt.Rows.Cast<DataRow>().Select(TimeZoneData.GetTimeZoneDataFromDataRow).ToList() : new List<TimeZoneData>();

            }
            catch (Exception e)
            {
                _logger.Error(e, "GetTimeZones", languageCode, countryId, panelTypeCode);
                throw;
            }
            finally
            {
                _logger.DebugMethodExit("GetTimeZones", languageCode, countryId, panelTypeCode);
            }
        }
    }
}
