/*
 * Builds a TimeZoneData from one DataRow through DataRowMapper.Map.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Settings
{
    public class TimeZoneData
    {
        public static TimeZoneData GetTimeZoneDataFromDataRow(DataRow row) => DataRowMapper.Map<TimeZoneData>(row);
    }
}
