using LORRITOR.Bumblebee.Events;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace TcpListenerService
{
    /// <summary>
    /// Reads a panel event's header, publishes the event on the broker ("Parser"; the old implementation sends
    /// EHCP events other than USM to "Maximus") and returns the ack text; the ack turns into a nack when a
    /// consumer rejects the event. A message without a readable header throws (FormatException).
    /// </summary>
    public class EventsHandler
    {
        private static readonly bool IsOldServerImp = !ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.UseNewServerImp, true);

        private readonly Logger _logger = new Logger(typeof(EventsHandler), ElraRaLogicalUnit.TCPServiceListener);

        public string HandleIncomingEvent(string message, Guid messageId, bool isSsl, out int? nonImmediateCommandId)
        {
            nonImmediateCommandId = null;
            var eventsMessage = new MessageFactoryBag().CreateMessage(message);
            _logger.EventsInfo(message, $"MessageId: {messageId}. SSL={isSsl}");

            string commandText = null;
            if (MessageParseHelper.EventForNonimmediateCommand(message)
                && NonImmediateCommandCache.TryGetPendingCommand(eventsMessage.Header.PanelId, out var commandId, out commandText))
            {
                nonImmediateCommandId = commandId;
            }

            var publisherName = IsOldServerImp && !MessageParseHelper.NotEhcprotocolOrUsm(message) ? "Maximus" : "Parser";
            using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(publisherName);
            var isAck = publisher.Publish(new ServerMessage(new PanelEventMessagePayload(eventsMessage, messageId, isSsl))).Result.All(o => o.IsSuccessResponse());
            if (!isAck)
            {
                nonImmediateCommandId = null;
                commandText = null;
            }

            return MessageParseHelper.CreateAckMessage(eventsMessage.Header, isAck, commandText);
        }
    }
}
