/*
 * Sends an SMS by filling an SMS payload with the phone number, the text and ASCII encoding,
 * publishing it through the broker publisher registered under the SMS consumer's name, and waiting
 * for every response. It logs the response count and throws BaseServerException when any response
 * is not a success. The publisher comes from the static ServiceBrokerCache.Instance, not from the
 * injected dependencies.
 */
using System.Text;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Sms;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace BL.Communications.Sms
{
    /// <summary>
    /// Publishes the SMS to the SMS sending service (SmsMessageSenderConsumer.RegistrationName); a refusal throws.
    /// </summary>
    public class SmsMessageSender : ISmsMessageSender
    {
        private readonly Logger _logger = new Logger(typeof(SmsMessageSender), ElraRaLogicalUnit.Communications);
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
        private readonly IServerMessageBuilder _serverMessageBuilder;

        public SmsMessageSender(IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
        {
            _serverMessagePayloadFactory = serverMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;
        }

        public void Send(string phoneNumber, string message)
        {
            var payload = _serverMessagePayloadFactory.Build<ISmsMessagePayload>();
            payload.PhoneNumber = phoneNumber;
            payload.Message = message;
            payload.MessagEncoding = Encoding.ASCII;

            // The publisher proxy is disposed when Send returns, including when the exception
            // below is thrown.
            using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(SmsMessageSenderConsumer.RegistrationName);
            // .Result blocks the calling thread until the publish task completes; a faulted task
            // surfaces here as an AggregateException.
            var responses = publisher.Publish(_serverMessageBuilder.Build(payload)).Result;
            _logger.Info(nameof(Send), phoneNumber, responses.Count);
            // With zero responses Any is false, so no response at all counts as sent.
            if (responses.Any(o => !o.IsSuccessResponse()))
            {
                throw new BaseServerException($"SMS to {phoneNumber} was not sent");
            }
        }
    }
}
