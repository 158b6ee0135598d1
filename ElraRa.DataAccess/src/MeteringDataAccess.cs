/*
 * Writes meter readings through stored procedures, on a connector the constructor opens by
 * connection-string name. One method stores a real-time sample with a sample interval and three
 * consumption values; the other stores a single regular consumption reading.
 */
using System;
using ElraRa.Infrastructure.DataAccess;

namespace ElraRa.DataAccess
{
    public class MeteringDataAccess
    {
        private readonly IDatabaseConnector _databaseConnector;

        public MeteringDataAccess()
        {
            var dbmanager = new DatabaseManager();
            // The connector is fixed at construction; each instance uses the connection named
            // HealthcareConnectionString for every call.
            _databaseConnector = dbmanager.GetDataBaseConnector("HealthcareConnectionString");
        }

        public void AddRealTimeMeteringData(int panelId, int deviceId, DateTime timeStamp, int serialNum, int sampleRateInterval, int firstConsumption, int secondConsumption, int thirdConsumption)
        {
            _databaseConnector.ExecuteNonQuery("uspAddMultipleRealTimeData", panelId, deviceId, timeStamp, serialNum, sampleRateInterval, firstConsumption, secondConsumption, thirdConsumption);
        }

        public void AddRegularMeteringData(int panelId, int deviceId, DateTime timeStamp, int serialNum, int consumption)
        {
            _databaseConnector.ExecuteNonQuery("uspMeterDataAdd", panelId, deviceId, timeStamp, serialNum, consumption);
        }
    }
}
