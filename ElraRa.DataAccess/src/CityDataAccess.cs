/*
 * Reads all cities from uspGetCDCity, mapping each row through City.GetCityFromDataRow into a new
 * list; an empty result gives an empty list, never null.
 */
using System.Collections.Generic;
using System.Data;
using ElraRa.DataAccess;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.DataAccess
{
    public class CityDataAccess : BaseDatabaseObject
    {
        public IList<City> GetCities()
        {
            IList<City> cities = new List<City>();

            DataTable cityRows = DatabaseConnector.ExecuteDataTable("uspGetCDCity");

            foreach (DataRow cityRow in cityRows.Rows)
            {
                cities.Add(City.GetCityFromDataRow(cityRow));
            }

            return cities;
        }
    }
}
