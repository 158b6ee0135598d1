/*
 * Adds a scenario record by running the uspAddScenario stored procedure against the database named
 * by HealthcareConnectionString.
 */
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.DataAccess
{
    public class ScenarioDataAccess
    {
        private readonly IDatabaseConnector _databaseConnector;
        private readonly Logger _logger = new Logger(typeof(ScenarioDataAccess), ElraRaLogicalUnit.ElraRaDataAccess);

        /// <summary>
        /// Each instance builds its own connector from that named connection string.
        /// </summary>
        public ScenarioDataAccess()
        {
            var databaseManager = new DatabaseManager();
            _databaseConnector = databaseManager.GetDataBaseConnector("HealthcareConnectionString");
        }

        public void AddScenario(int panelId, int deviceId, DeviceType deviceType)
        {
            // The arguments are passed by position as panel, device and device type, so their
            // order must match the procedure's parameters.
            _databaseConnector.ExecuteNonQuery("uspAddScenario", panelId, deviceId, deviceType);
        }
    }

}
