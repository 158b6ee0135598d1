/*
 * Consumes push-configuration file-generation messages from the service broker. The generic
 * HandleMessage turns PushConfigFileGeneration messages into typed payloads and answers every
 * other type with NoError. A typed payload is acted on only when the panel's latest push-config
 * set is PendingInit. In that case older sets are closed, and if the panel is online the config
 * file is built and sent over FTP, with the panel moved to Pushing or Error. After every send
 * attempt, whether it worked or not, the panel's task retry count is updated.
 */
using System;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Enums.AdlPushConfig;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using PostSharp.Patterns.Diagnostics;

namespace BL.Maintenance.PushConfig
{
    public class FileGenerationTaskReaderServiceConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IPushConfigFileGenerationServerMessagePayload>, IServiceBrokerMessageConsumer, IDisposable
    {
        public static string RegistrationName = "FileGenerationTaskReaderService";

        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        private readonly IAdlTaskHandler _adlTaskHandler;
        private readonly IAdlConfigFileHandler _configFileHandler;
        private readonly Logger _logger = new Logger(typeof(FileGenerationTaskReaderServiceConsumer), ElraRaLogicalUnit.BL_PushConfigComponents);

        private readonly ServiceBrokerMessageConverter<IPushConfigFileGenerationServerMessagePayload> _fileGenerationPayloadConverter =
             new ServiceBrokerMessageConverter<IPushConfigFileGenerationServerMessagePayload>();

        public FileGenerationTaskReaderServiceConsumer(IPanelsDataManagerAdl panelsDataManagerAdl, IAdlTaskHandler adlTaskHandler, IAdlConfigFileHandler configFileHandler)
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
            _adlTaskHandler = adlTaskHandler;
            _configFileHandler = configFileHandler;
        }

        public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
        {
            if (message.Header.MessageType == ServerMessageTypes.PushConfigFileGeneration)
            {
                // Only this message type is converted, and the typed overload below does the
                // actual work.
                return HandleMessage(_fileGenerationPayloadConverter.GetMessage(message));
            }
            else
            {
                // Messages of any other type are not processed, but they still get a NoError
                // response.
                return new MessageConsumerResponse
                {
                    ResponseType = MessageConsumerResponseTypes.NoError
                };
            }
        }

        [LogException]
        public MessageConsumerResponse HandleMessage(IPushConfigFileGenerationServerMessagePayload message)
        {
            int? panelState = _panelsDataManagerAdl.GetPanelPushConfigLatestSet(message.AccountIdentifier);
            // A null state (no set found) or any state other than PendingInit skips all work and
            // still returns Ok, so a panel already in Pushing or Error is left alone.
            if (panelState != null && panelState == (int)EState.PendingInit)
            {
                // Older sets are closed before the online check, so they get closed even when the
                // panel is offline and no file is sent.
                _panelsDataManagerAdl.PanelPushConfigCloseOlderSets(message.AccountIdentifier);
                //check if panel is ONLINE -> if YES, generate file and send it
                if (IsPanelInOnlineState(message.AccountIdentifier))
                {
                    CreateSendFileToPanel(message.AccountIdentifier);
                }
            }

            return MessageConsumerResponse.CreateOk();
        }

        [LogException]
        private bool IsPanelInOnlineState(string accountIdentifier)
        {
            return _panelsDataManagerAdl.GetPanelCurrentOnlineState(accountIdentifier);
        }

        [LogException]
        private void CreateSendFileToPanel(string accountIdentifier)
        {
            // Both a false FTP result and a caught exception set this flag, so the Error state is
            // written in one place below.
            var hasError = false;
            var dbHelper = new PushConfigDbHelper();

            try
            {
                //Create Full File +  Txt File
                string filenameWithoutExtension = _configFileHandler.InitConfigFile(accountIdentifier);

                //Call Util for ftp connection and to generate commands
                if (_configFileHandler.SendFtpCommands(accountIdentifier, filenameWithoutExtension, 0, FileDownloadTypes.PushConfigFile))
                {
                    // A successful send only moves the panel to Pushing, and no final state is set
                    // here.
                    dbHelper.UpdateStateForControlPanel(accountIdentifier, (int)EState.Pushing, out _, false);
                }
                else
                {
                    hasError = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "CreateSendFileToPanel");
                hasError = true;
            }

            if (hasError)
            {
                // This runs after the try/catch, so an exception from InitConfigFile or
                // SendFtpCommands is logged and then turned into the Error state instead of being
                // rethrown.
                dbHelper.UpdateStateForControlPanel(accountIdentifier, (int)EState.Error, out _, false);
            }

            //update retry count in controlpanel task table
            var panelId = _panelsDataManagerAdl.GetPanelIdByAccountIdentifier(accountIdentifier);
            // The retry count is updated on both success and error paths, and if panelId is null
            // here, .Value throws.
            _adlTaskHandler.UpdateRetry(panelId.Value);
        }

        public void Dispose()
        {
        }
    }
}
