namespace ElraRa.Infrastructure.Logging.DataAccess
{
    public interface ILoggingDataAccess
    {
        void BulkAddLogs(List<LogData> logRecords);
    }
}
