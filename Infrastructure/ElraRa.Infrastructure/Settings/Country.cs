/*
 * Builds a Country from one DataRow through DataRowMapper.Map.
 */
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Settings
{
    public class Country
    {
        public static Country GetCountryFromDataRow(DataRow row) => DataRowMapper.Map<Country>(row);
    }
}
