/*
 * Reads the enabled time zones in one database query that brings along only the translations in
 * the requested and default languages. It then picks each zone's display name in memory, after
 * that query has run and while the context is still open.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.TimeZone;

namespace ElraRa.DataAccess.TimeZone
{
    public partial class TimeZoneServiceDataAccess
    {
        /// <summary>
        /// The enabled time zones (only those in timeZoneIds unless it is null), named in the language, else in the default language.
        /// </summary>
        private List<TimeZoneDto> GetTimeZonesFiltered(int languageId, int defaultLanguageId, List<int> timeZoneIds)
        {
            using (var ctx = new HC_DBEntities())
            {
                // A null timeZoneIds means no id filter, while an empty list matches no zone and
                // gives an empty result.
                var timeZones = ctx.CD_TimeZone.Where(o => o.IsEnabled && (timeZoneIds == null || timeZoneIds.Contains(o.Id)))
                    .Select(o => new
                    {
                        o.Id,
                        o.OlsonId,
                        o.WindowsDisplayName,
                        Names = o.CD_TimeZone_Translations.Where(t => t.LanguageCode == languageId || t.LanguageCode == defaultLanguageId)
                            .Select(t => new { t.LanguageCode, t.Name }).ToList()
                    })
                    .ToList();

                // The name falls back in order: requested language, then default language, then
                // WindowsDisplayName. For example, with languageId 3 and default 1, a zone that
                // has only a language-1 translation gets that name, and a zone with neither gets
                // WindowsDisplayName.
                return timeZones.Select(o => new TimeZoneDto
                {
                    Id = o.Id,
                    OlsonId = o.OlsonId,
                    Name = (o.Names.FirstOrDefault(t => t.LanguageCode == languageId) ?? o.Names.FirstOrDefault(t => t.LanguageCode == defaultLanguageId))?.Name ?? o.WindowsDisplayName
                }).ToList();
            }
        }
    }
}
