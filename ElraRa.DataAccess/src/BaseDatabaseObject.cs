/*
 * Gives data-access classes a connector that is created on first use from a stored connection
 * string and then reused for the object's lifetime. Subclasses read DatabaseConnector, and the
 * first read calls DatabaseManager through a logged helper that throws rather than caching null.
 */
using System;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess
{
    public class BaseDatabaseObject
    {
        private IDatabaseConnector _databaseConnector;

        protected IDatabaseConnector DatabaseConnector
        {
            get
            {
                if (_databaseConnector == null)
                {
                    _databaseConnector = GetDatabaseConnectorInstance(_connectionString);
                }

                return _databaseConnector;
            }
        }

        protected readonly Logger _logger = new Logger(typeof(BaseDatabaseObject), ElraRaLogicalUnit.HealthCareSiteBackOffice);
        private readonly string _connectionString;

        public BaseDatabaseObject(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Subclasses without a constructor of their own, such as those shown here, get this fixed
        /// connection string name.
        /// </summary>
        public BaseDatabaseObject()
            : this("HealthcareConnectionString")
        {

        }

        /// <summary>
        /// The finally block logs the exit even when GetDataBaseConnector throws. A null result
        /// falls through to the NullReferenceException, so the property never stores null and tries
        /// again on its next read.
        /// </summary>
        private IDatabaseConnector GetDatabaseConnectorInstance(string connectionString)
        {
            try
            {
                _logger.DebugMethodEntrance("BaseDatabaseObject", null, Guid.Empty, Guid.Empty);
                IDatabaseConnector databaseConnector = (new DatabaseManager()).GetDataBaseConnector(connectionString);
                if (databaseConnector != null)
                {
                    return databaseConnector;
                }
            }
            finally
            {
                _logger.DebugMethodExit("BaseDatabaseObject");
            }

            throw new NullReferenceException($"_databaseConnector Returned Null(Connection string {connectionString})");
        }
    }
}
