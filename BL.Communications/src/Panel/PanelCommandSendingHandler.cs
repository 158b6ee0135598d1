/*
 * Sends a command to a panel by trying each configured sending method in priority order, then
 * polling stored command results until the panel's acknowledgement for that message appears or the
 * retries run out. The public SendCommandToPanel logs the command first and reads the priority and
 * timeout configuration. For each method it resolves a named sender from the IoC container. After
 * a successful send it calls WaitForCommandResult, which repeatedly reads the stored result
 * string, parses it into an events message and matches USM acknowledgement events against the
 * command's panel message id. A matched acknowledgement code is translated into a ResponseCode,
 * and Timeout is returned when no method gets one.
 */
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Events;
using LORRITOR.Bumblebee.Events.TordaNix.Protocol.Events;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.ServerCommands;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace BL.Communications.Panel
{
    /// <summary>
    /// Holds only the three collaborators and a logger, all set once at construction; each call
    /// keeps its own progress in locals.
    /// </summary>
    public class PanelCommandSendingHandler : IPanelCommandSendingHandler
    {
        private readonly IServerCommandsDataAccess _serverCommandsDataAccess;
        private readonly IPanelsDataManagerAdl _panelsDataManager;
        private readonly IPanelCommandsConfigurationParametersProvider _panelCommandsConfigurationParameters;
        private readonly Logger _logger = new Logger(typeof(PanelCommandSendingHandler), ElraRaLogicalUnit.GlobalInfra);

        public PanelCommandSendingHandler(IServerCommandsDataAccess serverCommandsDataAccess,
            IPanelsDataManagerAdl panelsDataManager,
            IPanelCommandsConfigurationParametersProvider panelCommandsConfigurationParameters)
        {
            _serverCommandsDataAccess = serverCommandsDataAccess;
            _panelsDataManager = panelsDataManager;
            _panelCommandsConfigurationParameters = panelCommandsConfigurationParameters;
        }

        /// <summary>
        /// Returns Timeout when the priority list is empty, when every send throws, or when polling
        /// after every successful send finds no acknowledgement. Otherwise it returns the code from
        /// the first method whose acknowledgement arrives, and later methods are not tried.
        /// </summary>
        public SendCommandToPanelResultDto SendCommandToPanel(int panelAccountId, IPanelCommandMessage command, IPanelCommandMessageId commandMessageId)
        {
            // The command is logged once per call, before any sending, however many methods end up
            // being tried.
            LogCommandMessageld(command, commandMessageId);
            var configParams = _panelCommandsConfigurationParameters.GetCommandsConfiguration();
            // The ordered list of sending methods comes from the priority parameters for this
            // account, with the account's UDP-enabled flag passed in; its order is the fallback
            // order of the loop below.
            var priority = configParams.PriorityParameters.FilterByAccount(panelAccountId,
                configParams.UdpCommandsServiceEnabledConfiguration.IsUdpCommandsServiceEnabled(panelAccountId));

            // Stays Timeout unless some method yields an acknowledgement.
            var responseCode = ResponseCode.Timeout;

            foreach (var sendingMethodPriority in priority)
            {
                SendCommandToPanelResult sendingResult = null;
                // Only the send step is guarded: a resolution or sending exception is logged and
                // the loop moves to the next method. Exceptions raised while polling are not
                // caught here.
                try
                {
                    sendingResult = SendCommandToPanel(panelAccountId, command, sendingMethodPriority.SendingMethod);
                }
                catch (Exception ex)
                {
                    _logger.Info(nameof(SendCommandToPanel), $"Sending failed for account: {panelAccountId}, SendingMethod: {sendingMethodPriority.SendingMethod}, {ex}", panelAccountId);
                }
                // Polling starts only after a send that returned a result with Status true;
                // otherwise the next method is tried at once.
                if (sendingResult != null && sendingResult.Status)
                {
                    // Timeout parameters are looked up per sending method, so each method gets its
                    // own polling schedule.
                    var timeoutParameters = configParams.TimeoutParameters.GetFor(sendingMethodPriority.SendingMethod);

                    var commandResult = WaitForCommandResult(panelAccountId, commandMessageId, timeoutParameters);

                    // Null means every polling round ended without a matching acknowledgement. The
                    // call falls through to the next method, which is polled with the same message
                    // id.
                    if (commandResult == null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine($"Did not get command response for account: {panelAccountId}");
                        sb.AppendLine($"SendingMethod: {sendingMethodPriority.SendingMethod}");
                        sb.AppendLine($"commandMessageId: {commandMessageId}");
                        sb.AppendLine($"timeoutParameters: {timeoutParameters}");
                        _logger.Info(nameof(SendCommandToPanel), sb.ToString(), panelAccountId);
                    }
                    else
                    {
                        // Any acknowledgement ends the loop, including error codes such as
                        // PanelBusyCode, so an error reply is not retried through another method.
                        responseCode = commandResult.Value;
                        break;
                    }
                }
            }

            return new SendCommandToPanelResultDto(responseCode);
        }

        [FullMethodLoggingAspect]
        private SendCommandToPanelResult SendCommandToPanel(int panelAccountId, IPanelCommandMessage command, PanelCommandsConfigurationSendingMethodTypesEnum sendingMethod)
        {
            // The registration key is the enum member's name, so each sending method needs a
            // sender registered under exactly that name; anything thrown here reaches the caller's
            // catch.
            var sender = IocManager.Instance.Resolve<IPanelCommandSenderSpecificMethod>(sendingMethod.ToString());

            sender.SendCommandToPanel(panelAccountId, command);
            // Reaching this line means the sender returned without throwing; failure is signalled
            // only by an exception.
            return SendCommandToPanelResult.CreateOk();
        }

        [FullMethodLoggingAspect]
        private ResponseCode? WaitForCommandResult(int panelAccountId, IPanelCommandMessageId commandMessageId,
            IPanelCommandsConfigurationTimeoutParameters pollingParameters)
        {
            // Example: with 3 retries, 1000 ms initial sleep, 5000 ms per retry and 500 ms between
            // polls, each round sleeps 1000 ms and then polls at about 1000, 1500 … 4500 ms, which
            // is 8 polls. The whole wait lasts at most about 15 s. Zero or negative retries return
            // null without polling.
            for (int i = 0; i < pollingParameters.NumberOfRetries; i++)
            {
                // TickCount64 is a monotonic millisecond count, so wall-clock changes do not
                // stretch or cut the window.
                long start = Environment.TickCount64;
                // The start time is taken before this sleep, so the initial sleep uses up part of
                // the round's timeout. If it is at least TimeoutPerRetryMiliseconds, the round
                // makes no polls.
                Thread.Sleep(pollingParameters.InitialSleepMiliseconds);
                while (Environment.TickCount64 - start < pollingParameters.TimeoutPerRetryMiliseconds)
                {
                    var result = GetCommandResultAsResponseCode(panelAccountId, commandMessageId);
                    // NoResponse is the "not yet" value; any other code, including error codes,
                    // ends the wait.
                    if (result != ResponseCode.NoResponse)
                    {
                        return result;
                    }

                    Thread.Sleep(pollingParameters.SleepPerRetryMiliseconds);
                }
            }

            return null; //no result
        }

        /// <summary>
        /// A null, empty or whitespace stored result yields NoResponse. A non-empty one that cannot
        /// be parsed throws BaseServerException carrying the account, id and raw text in
        /// AdditionalDetails.
        /// </summary>
        private ResponseCode GetCommandResultAsResponseCode(int panelAccountId, IPanelCommandMessageId commandMessageId)
        {
            string commandResult = _serverCommandsDataAccess.GetCommandResult(panelAccountId, commandMessageId.GuidMessageId);
            if (!string.IsNullOrWhiteSpace(commandResult))
            {
                EventsMessage eventsMessageResponse = new MessageFactoryBag().CreateMessage(commandResult);
                if (eventsMessageResponse == null)
                {
                    var sb = new StringBuilder();
                    sb.AppendLine($"panelAccountId: {panelAccountId}");
                    sb.AppendLine($"commandMessageId: {commandMessageId}");
                    sb.AppendLine($"commandResult: {commandResult}");
                    throw new BaseServerException("Failed to CreateMessage from commandResult") { AdditionalDetails = sb.ToString() };
                }

                // Only USMAck events of type UserMessageEvent are checked, in order, and the first
                // one whose id matches decides the result.
                foreach (var userMessageEvent in eventsMessageResponse.Events.Where(o => o.EventCodeId == EventCodeId.USMAck).OfType<UserMessageEvent>())
                {
                    // Radius and Radius_Evo carry the id in the event's CommandIdentifier; other
                    // protocols use the header's MessageCounter. When no event matches, NoResponse
                    // is returned and polling goes on.
                    var messageId = eventsMessageResponse.Header.Protocol.In(ProtocolType.Radius, ProtocolType.Radius_Evo)
                        ? userMessageEvent.CommandIdentifier
                        : eventsMessageResponse.Header.MessageCounter;
                    if (commandMessageId.PanelDecMessageId == messageId)
                    {
                        return GetResponseCode(userMessageEvent.AckCode);
                    }
                }
            }

            return ResponseCode.NoResponse;
        }

        /// <summary>
        /// Codes not listed stay NoResponse, so WaitForCommandResult treats them as no answer and
        /// keeps polling. Both ACKCode_Execute and SycSuccess map to Ok, and SycTimeout maps to the
        /// general Timeout rather than PanelTimeout.
        /// </summary>
        private ResponseCode GetResponseCode(USMACKCode usmAckCode)
        {
            var responseCode = ResponseCode.NoResponse;

            switch (usmAckCode)
            {
                case USMACKCode.ACKCode_Execute:
                    responseCode = ResponseCode.Ok;
                    break;
                case USMACKCode.NoAck:
                    // This exception propagates through WaitForCommandResult and out of the public
                    // method, because only the send step is wrapped in a try.
                    throw new Exception("ConstructPanelCommandResult USMAckCode Should not happen: " + usmAckCode);
                case USMACKCode.BusyAccount:
                    responseCode = ResponseCode.PanelBusyCode;
                    break;
                case USMACKCode.BadPriority:
                    responseCode = ResponseCode.BadCommandPriority;
                    break;
                case USMACKCode.NoArmCode:
                    responseCode = ResponseCode.PanelWaitingForZoneToClose;
                    break;
                case USMACKCode.DSTTime:
                    responseCode = ResponseCode.PanelRestartDST;
                    break;
                case USMACKCode.NoPathFound:
                    responseCode = ResponseCode.PanelNoPathFound;
                    break;
                case USMACKCode.NoOpration:
                    responseCode = ResponseCode.PolicyNotAssigned;
                    break;
                case USMACKCode.WrongAccount:
                    responseCode = ResponseCode.AccountNotAssigned;
                    break;
                case USMACKCode.NotInList:
                    responseCode = ResponseCode.PanelUserNotFound;
                    break;
                case USMACKCode.NoNeedToChange:
                    responseCode = ResponseCode.PanelNoCodeChanges;
                    break;
                case USMACKCode.FragmetedCommnad:
                    responseCode = ResponseCode.PanelFragmentedCommand;
                    break;
                case USMACKCode.Timeout:
                    responseCode = ResponseCode.PanelTimeout;
                    break;
                case USMACKCode.DELETED:
                    responseCode = ResponseCode.PanelDeleted;
                    break;
                case USMACKCode.WrongOccupancy:
                    responseCode = ResponseCode.PanelWrongOccupancy;
                    break;
                case USMACKCode.CardMustBeActive:
                    responseCode = ResponseCode.PanelCardMustBeActive;
                    break;
                case USMACKCode.PINNotFound:
                    responseCode = ResponseCode.PanelPINNotFound;
                    break;
                case USMACKCode.OrginalPINBad:
                    responseCode = ResponseCode.PanelOriginalPINBad;
                    break;
                case USMACKCode.PINCodeSame:
                    responseCode = ResponseCode.PanelSameAsOriginalPin;
                    break;
                case USMACKCode.FailedToAddCredential:
                    responseCode = ResponseCode.PanelFailedToAddCredential;
                    break;
                case USMACKCode.FailedToUpdateCredential:
                    responseCode = ResponseCode.PanelFailedToUpdateCredential;
                    break;
                case USMACKCode.FailedToDeleteCredential:
                    responseCode = ResponseCode.PanelFailedToDeleteCredential;
                    break;
                case USMACKCode.CredentialAlreadyDefined:
                    responseCode = ResponseCode.PanelCredentialAlreadyDefined;
                    break;
                case USMACKCode.SycPanelInsufficientAdmin:
                    responseCode = ResponseCode.SycPanelInsufficientAdmin;
                    break;
                case USMACKCode.SycTimeout:
                    responseCode = ResponseCode.Timeout;
                    break;
                case USMACKCode.SycCommandNotSupported:
                    responseCode = ResponseCode.SycCommandNotSupported;
                    break;
                case USMACKCode.SycInvalidDataLength:
                    responseCode = ResponseCode.SycInvalidDataLength;
                    break;
                case USMACKCode.SycSuccess:
                    responseCode = ResponseCode.Ok;
                    break;
            }

            return responseCode;
        }


        /// <summary>
        /// Stores the command's panel-message form under its Guid message id as a string.
        /// GetCommandResultAsResponseCode later looks up the result by the same Guid.
        /// </summary>
        private void LogCommandMessageld(IPanelCommandMessage command, IPanelCommandMessageId commandMessageI)
        {// do not trace that
            var commandToSend = command.PanelCommand.ToPanelMessage();

            _serverCommandsDataAccess.LogCommand(commandToSend, commandMessageI.GuidMessageId.ToString());
        }

        /// <summary>
        /// Delegates to the panels data manager and plays no part in the sending flow above.
        /// </summary>
        public bool CanPanelReceiveCommand(int panelId)
        {
            return _panelsDataManager.CanPanelReceiveCommand(panelId);
        }
    }
}
