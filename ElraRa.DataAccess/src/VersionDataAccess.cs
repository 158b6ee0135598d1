using System;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Reads the server version through the uspGetServerVersion procedure, logging any error and
    /// returning an empty string instead of throwing.
    /// </summary>
    public class VersionDataAccess : BaseDatabaseObject

    {

        public string GetServerVersion()
        {
            string version;
            try
            {
                // The cast sits inside the try, so a scalar that is not a string is also caught
                // and logged.
                version = (string)DatabaseConnector.ExecuteScalar("uspGetServerVersion");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "GetServerVersion");
                return string.Empty;
            }
            return version;
        }
    }
}
