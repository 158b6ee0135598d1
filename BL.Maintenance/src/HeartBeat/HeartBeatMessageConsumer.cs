/*
 * Consumes broker messages registered under "HeartBeat". Messages whose header type is HeartBeat
 * are converted to a heartbeat payload, and its timestamp and instance id are passed to the
 * heartbeat handler. Any other type gets a NotSupported response.
 */
using ElraRa.Infrastructure.heartBeat;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace BL.Maintenance.HeartBeat
{
    /// <summary>
    /// Hands each heartbeat heard on the broker to this copy's heartbeat handler.
    /// </summary>
    public class HeartBeatMessageConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IHeartBeatMessagePayload>
    {
        /// <summary>
        /// HeartBeatMessageSender publishes to this same name, so the two must stay equal; the
        /// field is static but not readonly.
        /// </summary>
        public static string RegistrationName = "HeartBeat";

        private readonly IHeartBeatHandler _heartBeatHandler;
        private readonly ServiceBrokerMessageConverter<IHeartBeatMessagePayload> _messagePayloadConverter = new();

        public HeartBeatMessageConsumer(IHeartBeatHandler heartBeatHandler)
        {
            _heartBeatHandler = heartBeatHandler;
        }

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            // The header type is checked before conversion, so the converter only receives
            // heartbeat messages.
            return message.Header.MessageType == ServerMessageTypes.HeartBeat
                ? HandleMessage(_messagePayloadConverter.GetMessage(message))
                : new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.NotSupported };
        }

        public MessageConsumerResponse HandleMessage(IHeartBeatMessagePayload message)
        {
            _heartBeatHandler.OnHeartBeatMessageReceived(message.TimeStamp, message.InstanceId);
            // Ok is returned only after the handler returns; an exception from the handler
            // propagates to the caller.
            return MessageConsumerResponse.CreateOk();
        }
    }
}
