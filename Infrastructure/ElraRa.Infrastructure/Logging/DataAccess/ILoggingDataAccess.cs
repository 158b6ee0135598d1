/*
 * Log database writes; Logger.Flush passes each non-empty batch of LogData to BulkAddLogs.
 */
namespace ElraRa.Infrastructure.Logging.DataAccess
{
    public interface ILoggingDataAccess
    {
        void HandleLogs(IEnumerable<BulkInsertRecord> logs);
        void BulkAddLogs(List<LogData> logRecords);
    }
}
