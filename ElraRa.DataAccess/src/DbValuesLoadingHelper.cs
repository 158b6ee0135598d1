using System;
using System.Linq;

namespace ElraRa.DataAccess
{
    public static class DbValuesLoadingHelper
    {
        /// <summary>
        /// This Method Checks if the nullable Value is true and not null 
        /// Usually Used for "bool" Type Fields on the DB
        /// use this if you want to get bool value from datareader output without having null related exceptions
        /// </summary>
        /// <param name="dbValue"></param>
        /// <returns>
        /// returns true if the value is true and not null, else returns false
        /// </returns>
        public static bool LoadFromDbNullableBool(this bool? dbValue)
        {
            // Null maps to false, so a missing value and an explicit false cannot be told apart
            // after this call.
            if (dbValue == null)
            {
                return false;
            }
            return (bool)dbValue;
        }



    }
}
