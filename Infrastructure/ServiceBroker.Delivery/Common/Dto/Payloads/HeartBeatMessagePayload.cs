/*
 * A timestamp and an instance id under the HeartBeat message type, which its constructor passes to
 * the base.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class HeartBeatMessagePayload : ServerMessagePayload, IHeartBeatMessagePayload
    {
        public HeartBeatMessagePayload() : base(ServerMessageTypes.HeartBeat)
        {
        }

        public DateTime TimeStamp { get; set; }
        public string InstanceId { get; set; }
    }
}
