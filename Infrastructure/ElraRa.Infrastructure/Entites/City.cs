/*
 * A city built from a DataRow by matching column names.
 */
using System.Data;

namespace ElraRa.Infrastructure.Entites
{
    public class City
    {
        public static City GetCityFromDataRow(DataRow row) => DataRowMapper.Map<City>(row);
    }
}
