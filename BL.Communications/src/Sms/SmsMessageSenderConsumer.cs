/*
 * Consumes service broker SMS messages, sends each one through a configurable SMS provider and
 * answers the broker with Ok or Nack. The general HandleMessage converts only queueable messages
 * to the SMS payload and acknowledges other types without sending anything. The typed
 * HandleMessage calls SendSms, which finds the provider by an identifier. That identifier is read
 * from system parameters and cached in a static field shared by all instances under a lock. If the
 * identifier matches no provider, SendSms uses the default provider. Each send attempt is logged
 * with its text, number and encoding.
 */
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Azure.Messaging.EventHubs;
using Azure.Messaging.EventHubs.Consumer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Sms;
using ElraRa.Infrastructure.SystemParameters;

namespace BL.Communications.Sms
{
    public class SmsMessageSenderConsumer : IServiceBrokerMessageConsumerBlMessageHandler<ISmsMessagePayload>
    {
        public static string RegistrationName = "SmsSending";
        private readonly Logger _logger = new(typeof(SmsMessageSenderConsumer), ElraRaLogicalUnit.BL);
        private readonly ServiceBrokerMessageConverter<ISmsMessagePayload> _messagePayloadConverter = new();

        private readonly ISystemParametersManager _systemParametersManager;
        private readonly ICustomSmsProviderLoader _customSmsProviderLoader;
        private static readonly object Locker = new object();
        /// <summary>
        /// Static, so every instance shares one loaded identifier. An empty or whitespace value
        /// means it has not been loaded yet.
        /// </summary>
        private static string _smsProviderIdentifier = string.Empty;

        public string SmsProviderIdentifier
        {
            [Time]
            [HandledExceptions]
            [Trace]
            get
            {
                // The lock makes concurrent first reads load the value only once. If the loaded
                // value is itself blank, the next read queries system parameters again.
                lock (Locker)
                {

                    if (string.IsNullOrWhiteSpace(_smsProviderIdentifier))
                    {

                            _smsProviderIdentifier = GetSmsProviderIdentifierFromDb();
                        
                    }
                }


                return _smsProviderIdentifier;
            }
        }

        public SmsMessageSenderConsumer(ISystemParametersManager systemParametersManager, ICustomSmsProviderLoader customSmsProviderLoader)
        {
            _systemParametersManager = systemParametersManager;
            _customSmsProviderLoader = customSmsProviderLoader;
        }

        [Time]
        [HandledExceptions]
        
        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            // Any other message type gets an Ack without an SMS being sent.
            if (message.Header.MessageType == ServerMessageTypes.Queueable)
            {
                return HandleMessage(_messagePayloadConverter.GetMessage(message));
            }


            return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.Ack };
        }

        [Time]
        [HandledExceptions]
        
        public MessageConsumerResponse HandleMessage(ISmsMessagePayload message)
        {
            try
            {
                // Only a true result from SendSms gives Ok. A false result and any exception both
                // fall through to Nack.
                if (SendSms(message.PhoneNumber, message.Message, message.MessagEncoding, message.PanelId))
                    return MessageConsumerResponse.CreateOk();
            }
            catch (Exception exception)
            {
                _logger.Error(exception, nameof(HandleMessage), message.PhoneNumber, message.Message,
                    message.MessagEncoding);
            }

            return MessageConsumerResponse.Nack();
        }

        [Time]
        [HandledExceptions]
        
        private bool SendSms(string phoneNumber, string messageToSend,
            Encoding encoding, int panelId)
        {
            bool result;

            var success = false;
            var logMessageBuilder = new StringBuilder();
            var additionalLogMessage = new StringBuilder();
            Exception exSendSms = null;

            try
            {

                var smsProvider = _customSmsProviderLoader.GetCustomProvider(SmsProviderIdentifier);
                // An identifier with no matching provider is logged, and the message goes through
                // the default provider instead of failing.
                if (smsProvider == null)
                {
                    string strError =
                        $"Failed to load custom SMS provider by Identifier:'{SmsProviderIdentifier}'; default will be used!";
                    _logger.ErrorWithoutException(nameof(SendSms), strError, SmsProviderIdentifier);
                    smsProvider = _customSmsProviderLoader.GetDefault();
                }

                // Exceptions thrown here are caught below. The method then returns false instead
                // of throwing, so HandleMessage sees a failure as false.
                success = smsProvider.SendSms(phoneNumber, messageToSend, encoding, panelId);

                if (success)
                    logMessageBuilder.Append("Send successful SMS text! ");
            }
            catch (Exception ex)
            {
                exSendSms = ex;
                logMessageBuilder.Append("Sending by SMS failed! ");
                success = false;
            }
            finally
            {
                // The finally block logs every attempt, whether the provider returned true,
                // returned false or threw. A success is logged as Info, a false result as an error
                // without an exception, and a thrown exception as an error with that exception.
                // LogSms then records the same text with the outcome.
                additionalLogMessage.Append($"Message: {messageToSend} ");
                additionalLogMessage.Append($"Number: {phoneNumber} ");
                additionalLogMessage.Append($"Encoding: {encoding} ");

                if (success)
                {
                    _logger.Info(nameof(SendSms), additionalLogMessage.ToString());
                }
                else if (exSendSms == null)
                {
                    _logger.ErrorWithoutException(nameof(SendSms), additionalLogMessage.ToString());
                }
                else
                {
                    _logger.Error(exSendSms, nameof(SendSms), additionalLogMessage.ToString());
                }

                _logger.LogSms(additionalLogMessage.ToString(), success);
            }

            result = success;

            return result;
        }

        [Time]
        [HandledExceptions]
        
        private string GetSmsProviderIdentifierFromDb()
        {
            // The identifier is looked up under the SmsProviderIdentifier parameter in the
            // SmsParameters group.
            var systemParameterKeySmsProviderIdentifier = new SystemParameterKey(
                "SmsProviderIdentifier",
                "SmsParameters",
                "default");

            // If the parameter cannot be read, the failure is logged and the default registration
            // identifier constant is returned instead. That way the provider lookup still gets a
            // non-empty key.
            if (!_systemParametersManager.Get(systemParameterKeySmsProviderIdentifier, out string result))
            {
                _logger.ErrorWithoutException(nameof(GetSmsProviderIdentifierFromDb),
                    $"Failed to get SmsProviderIdentifier value from DB by parameters: {systemParameterKeySmsProviderIdentifier}");
                result = CustomSmsSenderConstants.RegistrationIdentifierDefault;
            }

            return result;
        }


        /// <summary>
        /// Empty: this method releases nothing.
        /// </summary>
        [Trace]
        [Time]
        [HandledExceptions]
        public void Dispose()
        {
        }
    }
}
