/*
 * Builds a Language from one DataRow through DataRowMapper.Map.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Settings
{
    public class Language
    {
        public static Language CreateLanguageFromDataRow(DataRow row) => DataRowMapper.Map<Language>(row);
    }
}
