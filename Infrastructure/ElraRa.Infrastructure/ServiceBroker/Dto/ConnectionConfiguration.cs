/*
 * Holds HeartBeatSeconds, an integer that is zero until set.
 */
namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class ConnectionConfiguration
    {
        public int HeartBeatSeconds { get; set; }
    }
}
