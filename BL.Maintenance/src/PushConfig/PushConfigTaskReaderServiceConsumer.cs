/*
 * Consumes service broker messages that drive push-config for control panels. The untyped
 * HandleMessage converts each payload and passes it to the group or state handler according to its
 * message type. The group handler first updates bulk push-config states for a panel ID range and
 * service package, then reads that range's panel tasks. ExecuteInternal sends a config file by FTP
 * to each eligible panel and records the resulting state and retry count. Panels that have used up
 * their retries are marked NoCommunication, and a technical alert is published for them when the
 * panel has a resident.
 */
#pragma warning disable 0649
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Entites.TimeZone;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Enums.AdlPushConfig;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Users;
using System;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ServiceBroker.Infrastructure.Interfaces;
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Services;
using ServiceBroker.Infrastructure.Enums;

namespace BL.Maintenance.PushConfig;

public class PushConfigTaskReaderServiceConsumer : IServiceBrokerMessageConsumerBlMessageHandler<IPushConfigPanelGroupsServerMessagePayload>,
    IServiceBrokerMessageConsumerBlMessageHandler<IPushConfigPanelStateServerMessagePayload>
{
    /// <summary>
    /// Each converter turns the generic payload into its typed interface, so the matching typed
    /// HandleMessage overload is picked at compile time.
    /// </summary>
    private readonly ServiceBrokerMessageConverter<IPushConfigPanelGroupsServerMessagePayload> _messageGroupPayloadConverter = new();
    private readonly ServiceBrokerMessageConverter<IPushConfigPanelStateServerMessagePayload> _messageStatePayloadConverter = new();

    private readonly IServerMessageBuilder _serverMessageBuilder;
    private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
    private readonly ITimeZoneEventHandler _timeZoneEventHandler;
    private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
    private readonly IAdlTaskHandler _adlTaskHandler;
    private readonly IADLUserDataAccess _userDataAccess;
    private readonly IAdlConfigFileHandler _configFileHandler;
    private static readonly Logger _logger = new(typeof(PushConfigTaskReaderServiceConsumer), ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer);

    public static string RegistrationName = "TaskReaderService";

    public PushConfigTaskReaderServiceConsumer(IServerMessageBuilder serverMessageBuilder, ITimeZoneEventHandler timeZoneEventHandler,
        IPanelsDataManagerAdl panelsDataManagerAdl, IAdlTaskHandler adlTaskHandler, IServerMessagePayloadFactory serverMessagePayloadFactory,
        IADLUserDataAccess userDataAccess, IAdlConfigFileHandler configFileHandler)
    {
        _serverMessageBuilder = serverMessageBuilder;
        _timeZoneEventHandler = timeZoneEventHandler;
        _panelsDataManagerAdl = panelsDataManagerAdl;
        _adlTaskHandler = adlTaskHandler;
        _serverMessagePayloadFactory = serverMessagePayloadFactory;
        _userDataAccess = userDataAccess;
        _configFileHandler = configFileHandler;
    }

    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    //throws Exception
    public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
    {
        // The dispatch goes by header message type. Unrecognised types get an UnKnownType response
        // instead of an exception.
        switch (message.Header.MessageType)
        {
            case ServerMessageTypes.PushConfigGroup:
                return HandleMessage(_messageGroupPayloadConverter.GetMessage(message));
            case ServerMessageTypes.PushConfigState:
                return HandleMessage(_messageStatePayloadConverter.GetMessage(message));
            default:
                return new MessageConsumerResponse { ResponseType = MessageConsumerResponseTypes.UnKnownType };
        }
    }

    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    //throws Exception
    public MessageConsumerResponse HandleMessage(IPushConfigPanelGroupsServerMessagePayload message)
    {
        try
        {
            // The expire and recover updates run before the task read, so the tasks read back
            // already reflect those state changes.
            UpdatePanelTaskStatusIfNeeded(message.StartPanelId, message.EndPanelId, message.PanelServicePackage);

            var panelList = _panelsDataManagerAdl.GetPanelTasks(message.StartPanelId, message.EndPanelId, message.PanelServicePackage);
            ExecuteInternal(panelList.ToList(), message.PanelServicePackage);
        }
        finally
        {
            // Because this is in a finally block, the job is marked finished even when processing
            // throws. The exception still propagates, so the Ok response is returned only on
            // success.
            _panelsDataManagerAdl.UpdatePanelActivityProcessJobFinished(message.ProcessId, message.TaskId);
        }

        return MessageConsumerResponse.CreateOk();
    }

    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    //throws Exception
    public MessageConsumerResponse HandleMessage(IPushConfigPanelStateServerMessagePayload message)
    {
        var resultSyncingText = string.Empty;
        // The syncing text that comes back through the out parameter is discarded.
        new PushConfigDbHelper().UpdateStateForControlPanel(message.PanelAccount, message.PushConfigState, out resultSyncingText, true);

        return MessageConsumerResponse.CreateOk();
    }

    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    public void ExecuteInternal(List<IUpdatePanelTask> panelList, PanelServicePackages panelServicePackage)
    {
        // With the fixed limit of 3, tasks whose Retry is 0, 1 or 2 are attempted. Tasks at 3 or
        // above go to the NoCommunication branch.
        var retryCount = GetRetryCount();
        // For an int-backed enum, GetHashCode returns the underlying value, so this list can be
        // compared directly with the integer o.State.
        List<int> panelStatesToProcess = new()
        {
            EState.New.GetHashCode(),
            EState.Inprogress.GetHashCode(),
            EState.Error.GetHashCode()
        };

        var resultSyncingText = string.Empty;
        var dbHelper = new PushConfigDbHelper();

        // Tasks with an empty or null ControlPanel are skipped. So are tasks in any state other
        // than New, In Progress or Error.
        foreach (var mUpdatePanelTask in panelList.Where(o => !string.IsNullOrEmpty(o.ControlPanel) &&
                                                              panelStatesToProcess.Contains(o.State)))
        {
            if (mUpdatePanelTask.Retry < retryCount)
            {
                bool isError = false;
                try
                {
                    // The config file is created for this panel first, and its returned name is
                    // what the FTP send uploads.
                    string fileName =
                        IocManager.Instance.Resolve<IAdlConfigFileHandler>().InitConfigFile(
                            mUpdatePanelTask.ControlPanel);
                    // A false return counts as a failure, in the same way as an exception thrown
                    // during file creation or sending.
                    if (SendFtpCommands(mUpdatePanelTask, fileName, 0))
                    {
                        _logger.Info("ExecuteInternal",
                            string.Format("Change the status to be 'In Progress' for {0}",
                                mUpdatePanelTask.ControlPanel));
                        // A successful send moves the panel to In Progress rather than to a
                        // finished state.
                        dbHelper.UpdateStateForControlPanel(mUpdatePanelTask.ControlPanelID,
                            (int)EState.Inprogress, out resultSyncingText);
                    }
                    else
                        isError = true;
                }
                catch (Exception exc)
                {
                    _logger.Error(exc, "ExecuteInternal");
                    isError = true;
                }

                // Error is one of the states picked up on the next run, so a failed panel is
                // retried until its retry limit is reached.
                if (isError)
                {
                    _logger.Info("ExecuteInternal",
                        string.Format("Change the state to be Error for {0}", mUpdatePanelTask.ControlPanelID));
                    dbHelper.UpdateStateForControlPanel(mUpdatePanelTask.ControlPanelID,
                        (int)EState.Error, out resultSyncingText);
                }

                // The retry counter goes up after every attempt, whether it succeeded or failed.
                // If ControlPanelID is not numeric, int.Parse throws here outside any try, which
                // ends the loop for the remaining panels.
                _adlTaskHandler.UpdateRetry(int.Parse(mUpdatePanelTask.ControlPanelID));
            }
            else
            {
                // NoCommunication is not in the processed-state list, so this panel is filtered
                // out of later runs. The state is written before the alert is attempted, so an
                // alert failure does not undo it.
                dbHelper.UpdateStateForControlPanel(mUpdatePanelTask.ControlPanelID, (int)EState.NoCommunication, out resultSyncingText);
                _logger.Info("ExecuteInternal", $"Retry Number is Over then {retryCount}");
                _logger.Info("ExecuteInternal", $"Sending Technical alert to Hstory alert");
                try
                {
                    // The alert is published only for panels that have at least one resident user.
                    if (HasResident(int.Parse(mUpdatePanelTask.ControlPanelID)))
                    {
                        // The using declaration disposes the proxy when this if block ends.
                        using var proxy =
                            ServiceBrokerCache.Instance.GetPublisherProxy("AlertHanlderPublisher");

                        var message = _serverMessagePayloadFactory.Build<IAlertServerMessagePayload>();

                        message.iCpId = Convert.ToInt32(mUpdatePanelTask.ControlPanelID);
                        // The panel and server times placed on the alert come from the panel's
                        // time zone, looked up by panel ID.
                        TimeInfo timeInfo = _timeZoneEventHandler.HandleEventTimeZone(message.iCpId);
                        message.eAlrtGroupType = (int)ALERT_TYPE.TYPE_TECHNICAL;
                        message.eAlrtSubType = (int)SUB_TYPE.TECHNICAL_SUB_TYPE.TC_PUSH_CONFIG_FAILED;
                        message.sAlertTxt = "PUSH_CONFIG_FAILED";
                        message.iAlertState = (int)EVENT_TYPE.EVENT_ALERT_PERSIST;
                        // DateTime.Now gives the server's local time, separate from the time-zone
                        // fields set below.
                        message.dAlrtDt = DateTime.Now;
                        message.sDeviceLabel = "ControlPanel";
                        message.iDvRoomId = 0;
                        message.sSvrt = "LVL_LOW";
                        message.sMsgPrm = "";
                        message.bSendSms = true;
                        message.bSendMail = true;
                        message.bSetBypass = false;
                        message.deviceFamily = (int)DEVICE_FAMILY.RAD;
                        message.PanelTime = timeInfo.PanelTime;
                        message.PanelUtcTime = timeInfo.PanelUtcTime;
                        message.ServerTime = timeInfo.ServerTime;
                        message.ServerUtcTime = timeInfo.ServerUtcTime;

                        var serverMessage = _serverMessageBuilder.Build(message);

                        // Reading .Result blocks until the publish completes. Any failure from the
                        // alert path is caught below and only logged, so the loop carries on with
                        // the next panel.
                        _ = proxy.Publish(serverMessage).Result;
                    }
                }
                catch (Exception exc)
                {
                    _logger.Error(exc, "ExecuteInternal");
                }
            }
        }
    }


    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    private bool SendFtpCommands(IUpdatePanelTask mUpdatePanelTask, string fileName, int batchIdentifier)
    {
        // All FTP sends made by this class go through the injected handler with the PushConfig
        // download type.
        return _configFileHandler.SendFtpCommands(mUpdatePanelTask.ControlPanel, fileName, batchIdentifier,
            FileDownloadTypes.PushConfig);
    }

    private static int GetRetryCount()
    {
        // This is a constant limit, not a configured value.
        return 3;
    }


    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    private bool HasResident(int panelId)
    {
        // Returns true when the role-filtered user query for the panel yields at least one
        // IResidentAdlUser. The query passes an empty first argument and null as its last
        // argument.
        return _userDataAccess.GetUsersForAccount(string.Empty, panelId, new List<AdlUserRolesEnum> { AdlUserRolesEnum.Resident }, null)
                              .OfType<IResidentAdlUser>()
                              .Any();
    }


    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    private void UpdatePanelTaskStatusIfNeeded(int startPanelId, int endPanelId,
        PanelServicePackages panelServicePackage)
    {
        // States are expired first and recovered second, over the same panel range and package.
        _panelsDataManagerAdl.SetExpiredBulkPanelPushConfigState(startPanelId, endPanelId, panelServicePackage);
        _panelsDataManagerAdl.RecoverBulkPanelPushConfigState(startPanelId, endPanelId, panelServicePackage);
    }


    [ElraRaLogging(ElraRaLogicalUnit.BLMaintenance_PushConfigTaskReaderServiceConsumer)]
    public void Dispose()
    {
    }
}
