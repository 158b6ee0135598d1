/*
 * Publishes a heartbeat by building a payload with the timestamp and instance id and sending it
 * through the injected service broker cache's publisher for the HeartBeat consumer registration
 * name.
 */
using ElraRa.Infrastructure.heartBeat;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace BL.Maintenance.HeartBeat
{
    /// <summary>
    /// Publishes a copy's heartbeat on the broker, to the heartbeat consumers of all copies.
    /// </summary>
    public class HeartBeatMessageSender : IHeartBeatMessageSender
    {
        private readonly IServiceBrokerCache _serviceBrokerCache;
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
        private readonly IServerMessageBuilder _serverMessageBuilder;

        public HeartBeatMessageSender(IServiceBrokerCache serviceBrokerCache, IServerMessagePayloadFactory serverMessagePayloadFactory,
            IServerMessageBuilder serverMessageBuilder)
        {
            _serviceBrokerCache = serviceBrokerCache;
            _serverMessagePayloadFactory = serverMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
        }

        public void Send(DateTime timeStamp, string instanceId)
        {
            var payload = _serverMessagePayloadFactory.Build<IHeartBeatMessagePayload>();
            payload.TimeStamp = timeStamp;
            payload.InstanceId = instanceId;
            // The name comes from HeartBeatMessageConsumer, so the sender and the consumer meet on
            // the same registration.
            using var publisher = _serviceBrokerCache.GetPublisherProxy(HeartBeatMessageConsumer.RegistrationName);
            // .Result blocks until publishing completes. The responses are discarded, so a
            // NotSupported or failed consumer response raises nothing here.
            _ = publisher.Publish(_serverMessageBuilder.Build(payload)).Result;
        }
    }
}
