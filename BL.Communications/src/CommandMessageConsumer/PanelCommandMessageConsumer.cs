/*
 * Receives service-broker messages carrying panel commands and hands time-zone changes to the
 * panel handler. The generic HandleMessage checks whether the target panel can take commands,
 * converts time-zone command payloads to their typed form and passes them to the typed overload.
 * That overload unpacks the time zone, account, change interval and panel id into a single
 * TimeZoneCommandSet call. Failures are logged and reported as an Error response.
 */
using System;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Entites;

namespace BL.Communications.CommandMessageConsumer
{
    public class PanelCommandMessageConsumer :
        IServiceBrokerMessageConsumerBlMessageHandler<IModifyPanelTimeZoneDataCommandPayload>,
        IServiceBrokerMessageConsumer,
        IDisposable
    {
        private readonly IAdlPanelHandler _panelHandler;
        private readonly IPanelCommandSendingHandler _panelCommandSendingHandler;
        public static string RegistrationName = "ParserPanelCommandMessageConsumer";

        protected readonly Logger Logger = new(typeof(PanelCommandMessageConsumer), ElraRaLogicalUnit.Communication);
        /// <summary>
        /// Rebuilds the typed time-zone payload from the generic message; one instance is reused
        /// for every message this consumer handles.
        /// </summary>
        private readonly ServiceBrokerMessageConverter<IModifyPanelTimeZoneDataCommandPayload>
            _messagePayloadConverterActivitiesBytes = new();

        public PanelCommandMessageConsumer(IAdlPanelHandler panelHandler, IPanelCommandSendingHandler panelCommandSendingHandler)
        {
            _panelHandler = panelHandler;
            _panelCommandSendingHandler = panelCommandSendingHandler;
        }

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            try
            {
                // A payload that is not an IPanelCommandMessagePayload throws here, and the catch
                // below turns that into an Error response.
                var v = (IPanelCommandMessagePayload)message;


                // A panel that cannot receive commands gets Ok, so the message counts as handled
                // rather than failed.
                if (!_panelCommandSendingHandler.CanPanelReceiveCommand(v.PanelId))
                    return MessageConsumerResponse.CreateOk();


                // Only time-zone commands are dispatched; any other command type falls through to
                // the Error return.
                if (v.PanelCommandType == PanelCommandTypes.ModifyPanelTimeZoneData)
                    return HandleMessage(_messagePayloadConverterActivitiesBytes.GetMessage(message));
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            // Reached for unhandled command types and after any caught exception.
            return new MessageConsumerResponse {ResponseType = MessageConsumerResponseTypes.Error}; 
        }
        
        public MessageConsumerResponse HandleMessage(IModifyPanelTimeZoneDataCommandPayload message)
        {
            PanelTimeZoneData timeZoneData = message.TimeZone;
            string panelAccount = message.PanelAccount;
            int panelChangeInterval = message.PanelTimeZoneChangeInterval;
            int panelID = message.PanelId;

            // Every message from this consumer passes false as the last argument.
            _panelHandler.TimeZoneCommandSet(timeZoneData, panelAccount, panelChangeInterval, panelID, false);

            // When called from the generic overload, an exception thrown by TimeZoneCommandSet is
            // caught and logged there, and Error is returned instead of this Ok.
            return MessageConsumerResponse.CreateOk();
        }

         public void Dispose()
        {
            try
            {
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
