using ElraRa.Infrastructure.Logging.DataAccess;

namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// Sends log batches to the trace-log event hub.
    /// </summary>
    public interface IEventHubProducerHandler
    {
        Task SendDataToEventHubAsync(List<LogData> logs);
    }
}
