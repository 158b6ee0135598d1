/*
 * Handles per-panel database work for a panel controller, and each method opens and disposes its
 * own HC_DBEntities context. CanSendTzCommandToPanel rate-limits timezone commands by keeping a
 * window start time and a counter on the panel row. The other methods read the newest out-of-home
 * record or GSM module version, upsert a panel row, or append a status log entry. The only state
 * the methods share is the injected database-time provider and logger.
 */
using System;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Enums.Panel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl
    {
        #region CanSendTzCommandToPanel

        /// <summary>
        /// Grants at most five timezone commands per window of dayInterval days. A call that finds
        /// no window, or an expired one, starts a new window at database time with counter 1. For
        /// example, with dayInterval 7 and a window opened 2 days ago with counter 4, the call
        /// raises the counter to 5 and returns true, and the next call in that window is refused
        /// and logged.
        /// </summary>
        [LogMethodInfoAspect]
        public bool CanSendTzCommandToPanel(int panelId, int dayInterval)
        {
            using (var adlContext = new HC_DBEntities())
            {
                //use this context because it is a new context and it is detached equal(can update)
                var panelInfo = adlContext.CpTbl.FirstOrDefault(o => o.CpId == panelId);
                // Unknown panels and panels without timezone support are refused without touching
                // the counter.
                if (panelInfo == null || !panelInfo.SupportTimeZone) return false;

                // Database time is used, so the stored window start and this comparison come from
                // the same clock.
                var dbTime = _dateTimeProviderDataAccess.GetDbUtcTime();
                // The comparison is strict, so a call exactly dayInterval days after the window
                // start still counts inside the old window.
                if (!panelInfo.LatestTzCommandSentUtc.HasValue ||
                    panelInfo.LatestTzCommandSentUtc.Value.AddDays(dayInterval) < dbTime)
                {
                    panelInfo.LatestTzCommandSentUtc = dbTime;
                    panelInfo.LatestTzCommandCounter = 1;
                    adlContext.SaveChanges();
                    return true;
                }

                // Inside an open window, each granted call increments and saves the counter, and
                // it stops granting at 5.
                const int maxRequestCount = 5;
                if (panelInfo.LatestTzCommandCounter < maxRequestCount)
                {
                    panelInfo.LatestTzCommandCounter = panelInfo.LatestTzCommandCounter + 1;
                    adlContext.SaveChanges();
                    return true;
                }

                // The timestamp's Value is safe to read here because a missing timestamp already
                // returned through the reset branch.
                _logger.Error(methodName: "CanSendTzCommandToPanel", panelId: panelId, message:
                    $" panel {panelId} - sent too many timezone request , first request in the last {dayInterval} days (PanelTimeZoneChangeInterval) was {panelInfo.LatestTzCommandSentUtc.Value:dd/MM/yyyy HH:mm:ss}(UTC) and counter is {panelInfo.LatestTzCommandCounter}");
                return false;
            }
        }

        #endregion CanSendTzCommandToPanel

        #region GetPanelLatestOutOfHomeRecordOpenOrClosed

        /// <summary>
        /// Returns the record with the latest Started value, whether it is still open or already
        /// ended, or null when the panel has none.
        /// </summary>
        [LogMethodInfoAspect]
        public IOutOfHomeRecord GetPanelLatestOutOfHomeRecordOpenOrClosed(int panelId)
        {
            using (var dataContext = new HC_DBEntities())
            {
                var outOfHomeRecord = 
                dataContext.OutOfHomeRecords.Where(o => o.CpId == panelId)
                    .OrderByDescending(o => o.Started)
                    .FirstOrDefault();
                
                if (outOfHomeRecord == null)
                    return null;
                // The returned object comes from the IoC container and is filled field by field,
                // so callers never receive the entity type.
                var record = IocManager.Instance.Resolve<Infrastructure.Interfaces.Panel.IOutOfHomeRecord>();
                record.Id = outOfHomeRecord.Id;
                record.CpId = outOfHomeRecord.CpId;
                record.DeviceId = outOfHomeRecord.DeviceId;
                record.Started = outOfHomeRecord.Started;
                record.StatusId = (OutOfHomeStatusTypes)outOfHomeRecord.StatusId;

                // Nullable times are copied only when present, leaving the resolved object's
                // defaults otherwise.
                if (outOfHomeRecord.StartedUtc != null)
                    record.StartedUtc = outOfHomeRecord.StartedUtc.Value;
                if (outOfHomeRecord.Ended != null)
                    record.Ended = outOfHomeRecord.Ended;
                if (outOfHomeRecord.EndedUtc != null)
                    record.EndedUtc = outOfHomeRecord.EndedUtc;
                
                return record;
            }
        }

        #endregion GetPanelLatestOutOfHomeRecordOpenOrClosed

        #region AddPanelToTordanix

        /// <summary>
        /// Creates or overwrites a panel row with default status and protocol values. A non-numeric
        /// account makes int.Parse throw, and a non-numeric dtmf makes short.Parse throw.
        /// </summary>
        [LogMethodInfoAspect]
        public void AddPanelToTordanix(string account, string simNumber, string dtmf, PanelServicePackages panelServicePackage )
        {
            var panelId = int.Parse(account);
            // A blank or whitespace DTMF code is stored as null instead of being parsed.
            short? cmsDtmf = string.IsNullOrWhiteSpace(dtmf) ? null : short.Parse(dtmf);
            var dateTime = DateTimeService.Get(DateTimeProviderTypeEnum.Default).Value;
            using (var dataContext = new HC_DBEntities())
            {
                // AddOrUpdate matches on the entity key, so an existing panel has every listed
                // column replaced, including the registration date, which is reset to now.
                dataContext.Panel_Info.AddOrUpdate(new Panel_Info()
                {
                    Panel_ID = panelId,
                    Name = string.Empty,
                    Installation_Id = null,
                    Panel_Type_Code = (short) panelServicePackage,
                    Panel_Status = 1,
                    CMS_DTMF_Code = cmsDtmf,
                    GSM_SIM_Number_Voice = simNumber,
                    PanelProtocolId = (int)PanelProtocolEnum.Eds,                      
                    IsStunEnabled = true,
                    PanelRegisterationDate = dateTime,
                    Last_Update_Date = dateTime
                });
                dataContext.SaveChanges();
            }
        }

        #endregion AddPanelToTordanix

        #region GetGsmModuleVersionForPanel

        /// <summary>
        /// Returns the module version from the panel's newest status log by DateTime, or null when
        /// the panel has no logs.
        /// </summary>
        [LogMethodInfoAspect]
        public string GetGsmModuleVersionForPanel(int cpId)
        {
            using (var dataContext = new HC_DBEntities())
            {
                var panelLatestStatusLog = dataContext.CpStatusLog
                    .OrderByDescending(c => c.DateTime)
                    .FirstOrDefault(c => c.CpId == cpId);
                
                return panelLatestStatusLog == null ? null : panelLatestStatusLog.ModuleVersion;
            }
        }

        #endregion GetGsmModuleVersionForPanel

        #region SavePanelStatusLog
        /// <summary>
        /// Appends one status log row stamped with the panel-reported UTC time rather than server
        /// time. MCC, MNC, signal strength and BER are read through .Value, so a missing value
        /// throws before anything is saved.
        /// </summary>
        [LogMethodInfoAspect]
        public void SavePanelStatusLog(int panelId, DateTime panelUtcTime, IEHCP_CP_STATUS_INFO alertData)
        {
            using (var adlContext = new HC_DBEntities())
            {
                var cpStatusLog = alertData.CpStatusLog;
                var record = new CpStatusLog()
                {
                    LogType = (byte)cpStatusLog.LogType,
                    DateTime = panelUtcTime,
                    CpId = panelId,
                    GSMModuleModel = (byte)cpStatusLog.GSMModuleModel,
                    ModuleVersion = cpStatusLog.ModuleVersion,
                    IMEI = cpStatusLog.IMEI,
                    SIMICCId = cpStatusLog.SIMICCId,
                    MCC = (short)cpStatusLog.MCC.Value,
                    MNC = (short)cpStatusLog.MNC.Value,
                    AttachedNetworkType = (byte)cpStatusLog.AttachedNetworkType,
                    RadioSignalStrengthIndicator = (byte)cpStatusLog.RadioSignalStrengthIndicator.Value,
                    BER = (byte)cpStatusLog.BER.Value,
                    TestSequenceId = cpStatusLog.TestSequenceId == null ? (int?)null : (int)cpStatusLog.TestSequenceId,
                    PstnStatus = cpStatusLog.PstnStatus == null ? (byte?)null : (byte)cpStatusLog.PstnStatus,
                    EthernetStatus = cpStatusLog.EthernetStatus == null ?(byte?)null : (byte)cpStatusLog.EthernetStatus,
                    IpAddress = cpStatusLog.IpAddress == null ? (int?) null : (int)cpStatusLog.IpAddress,
                    BlacklistedCellularNetwork = cpStatusLog.BlacklistedCellularNetwork
                };

                // Each call inserts a new row and nothing is deduplicated, so
                // GetGsmModuleVersionForPanel later picks the newest one by DateTime.
                adlContext.CpStatusLog.Add(record);
                adlContext.SaveChanges();
            }
        }
        #endregion SavePanelStatusLog
    }
}
