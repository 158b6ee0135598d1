/*
 * Heartbeat payload: a timestamp and the sending instance's identifier.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IHeartBeatMessagePayload : IServerMessagePayload
    {
        DateTime TimeStamp { get; set; }

        string InstanceId { get; set; }
    }
}
