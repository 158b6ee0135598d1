/*
 * Finalizes a pushed configuration for one panel and announces it. SetCnfigSet looks up the
 * scenario configuration set whose scenario data rows are in state 2 for the panel. It moves those
 * rows to state 3, records the set id on the panel's user row, and publishes an alert message
 * through the "Parser" publisher proxy. It returns OK only when a set id was found and publishing
 * did not throw; all database work shares one AlertHdlrDbCls connection.
 */
using LORRITOR.Zeus.Core.Model;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Entites.TimeZone;
using ElraRa.Infrastructure.Interfaces.TimeZone;

namespace BL.Maintenance.PushConfig
{
    public class GetScenarioConfig
    {
        private readonly Logger _logger = new Logger(typeof(GetScenarioConfig), ElraRaLogicalUnit.BLPushMaintenance);
        private readonly IServerMessageBuilder _serverMessageBuilder = IocManager.Instance.Resolve<IServerMessageBuilder>();
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory = IocManager.Instance.Resolve<IServerMessagePayloadFactory>();
        private readonly ITimeZoneEventHandler _timeZoneEventHandler = IocManager.Instance.Resolve<ITimeZoneEventHandler>();
        public GetScenarioConfig()
        {
        }
        public eError SetCnfigSet(int iCpId)
        {
            // Stays the result when no set id is found (GetId returned 0) or when any step throws.
            eError eErrorStatus = eError.ERROR_INVALID_CNFIG_SETID;
            try
            {
                using (AlertHdlrDbCls clsDataBase = new AlertHdlrDbCls())
                {
                    // GetId reads only the first row, so if the join yields several distinct set
                    // ids, only the first one returned is used; for panel 17 the condition is
                    // "ActvtSceDataTbl.iState=2 AND ActvtSceDataTbl.iCpId=17".
                    int iScenCnfigSetId = clsDataBase.GetId("ActvtScenarioTbl INNER JOIN ActvtSceDataTbl ON ActvtScenarioTbl.iActvtScenarioId = ActvtSceDataTbl.iActvtScenarioId", "DISTINCT(ActvtScenarioTbl.iScenCnfigSetId)", $"ActvtSceDataTbl.iState=2 AND ActvtSceDataTbl.iCpId={iCpId}");
                    if (iScenCnfigSetId != 0)
                    {

                        // The FROM join is passed inside the SET text, so the statement takes the
                        // T-SQL form UPDATE ... SET iState = 3 FROM ... INNER JOIN ... where,
                        // which limits the update to this panel's rows of the chosen set.
                        clsDataBase.UpdateTbl("ActvtSceDataTbl", "iState = 3 FROM ActvtSceDataTbl INNER JOIN ActvtScenarioTbl ON ActvtSceDataTbl.iActvtScenarioId = ActvtScenarioTbl.iActvtScenarioId", $"ActvtScenarioTbl.iScenCnfigSetId={iScenCnfigSetId} AND ActvtSceDataTbl.iCpId={iCpId}");
                        // UpdateTbl swallows its errors, so a failed update here does not stop the
                        // alert or change the returned status.
                        clsDataBase.UpdateTbl("[CpUsrTbl]", $"[iScenCnfigId]={iScenCnfigSetId}", $"[iCpId]={iCpId}");
                        using (var svr_broker = ServiceBrokerCache.Instance.GetPublisherProxy("Parser"))
                        {
                            // Panel and server times, local and UTC, resolved for this panel and
                            // copied into the payload below.
                            TimeInfo timeInfo = _timeZoneEventHandler.HandleEventTimeZone(iCpId);
                            var msg_dlvry = _serverMessagePayloadFactory.Build<IAlertServerMessagePayload>();
                            msg_dlvry.iCpId = iCpId;                                              // source identification
                            msg_dlvry.eAlrtGroupType = 4;                                         // alert type
                            msg_dlvry.eAlrtSubType = 0;                                           // alert sub type
                            msg_dlvry.sAlertTxt = "E_NEW_ALERT_CONFIGURATION_SENT_TO_PANEL";      // alert text
                            msg_dlvry.iAlertState = 3;                                            // alert status
                            msg_dlvry.dAlrtDt = DateTime.Now;                                     // start time
                            msg_dlvry.sDeviceLabel = "ControlPanel";
                            msg_dlvry.iDvRoomId = 0;
                            msg_dlvry.sSvrt = "LVL_LOW";
                            msg_dlvry.sMsgPrm = "";
                            msg_dlvry.bSendSms = true;
                            msg_dlvry.bSendMail = true;
                            msg_dlvry.bSetBypass = false;
                            msg_dlvry.deviceFamily = 1;
                            msg_dlvry.PanelTime = timeInfo.PanelTime;
                            msg_dlvry.PanelUtcTime = timeInfo.PanelUtcTime;
                            msg_dlvry.ServerTime = timeInfo.ServerTime;
                            msg_dlvry.ServerUtcTime = timeInfo.ServerUtcTime;
                            IServerMessage serverMessageHlth = _serverMessageBuilder.Build(msg_dlvry);
                            // Blocks until publishing completes; an exception from it reaches the
                            // outer catch, which logs it and leaves the error status.
                            _ = svr_broker.Publish(serverMessageHlth).Result;
                        }
                        eErrorStatus = eError.OK;

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "SetCnfigSet");
            }
            return eErrorStatus;
        }



    }

}
