/*
 * Reads and writes device notification state and device status rows, opening a new HC_DBEntities
 * context in each public method and disposing it at the end of the call. The two last-notified-row
 * queries take the newest row for a device identifier and event id and map it through one private
 * builder into DeviceNotifiedStateEventData. SetPairedDeviceOnlineState writes an alert-sent time
 * onto chosen panel notification rows. AddDeviceStatusListFromAlertMessage turns a device-status
 * alert into DeviceStatusLog rows for the panel with the alert's account, and
 * UpdateDeviceErrorHndlerId sets the error handler id on a panel's installations, optionally
 * narrowed to one device room id.
 */
using LinqKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Aspects.AutoLog;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        [SafeLogDevices]
        public DeviceNotifiedStateEventData GetLastMobileApplicationNotifiedRow(string deviceIdentifier, int eventTypeId)
        {
            using HC_DBEntities entities = new HC_DBEntities();
            // The newest row is chosen by sorting UpdatedUTC descending and taking the first; if
            // two rows share the same UpdatedUTC, the query does not fix which one is returned.
            MobileApplicationNotificationState mobileApplicationNotificationState = entities.MobileApplicationNotificationState.Where(o => o.MobileApplication.DeviceIdentifier == deviceIdentifier && o.EventId == eventTypeId).OrderByDescending(o => o.UpdatedUTC).FirstOrDefault();

            // Returns null when no row matches, so callers must handle a missing state.
            if (mobileApplicationNotificationState == null) return null;

            // A null Status becomes an empty string, and EventId is cast to EHCP_EVENT as stored,
            // so an id with no named member still passes through as a numeric enum value.
            return CreateNewDeviceNotifiedStateEventData(mobileApplicationNotificationState.UpdatedUTC, mobileApplicationNotificationState.Sequence, mobileApplicationNotificationState.AlertSentUtc, (EHCP_EVENT)mobileApplicationNotificationState.EventId, mobileApplicationNotificationState.Status ?? string.Empty);
        }

        [SafeLogDevices]
        public DeviceNotifiedStateEventData GetLastPanelDeviceNotifiedRow(string deviceIdentifier, int eventTypeId)
        {
            using HC_DBEntities entities = new HC_DBEntities();
            // Panel rows are matched through their InstallationTbl's RowId, so deviceIdentifier
            // here must be an installation row id.
            PanelDeviceNotificationState panelDeviceNotificationState = entities.PanelDeviceNotificationState.Where(o => o.InstallationTbl.RowId == deviceIdentifier && o.EventId == eventTypeId).OrderByDescending(o => o.UpdatedUTC).FirstOrDefault();

            if (panelDeviceNotificationState == null) return null;

            return CreateNewDeviceNotifiedStateEventData(panelDeviceNotificationState.UpdatedUTC, panelDeviceNotificationState.Sequence, panelDeviceNotificationState.AlertSentUtc, (EHCP_EVENT)panelDeviceNotificationState.EventId, panelDeviceNotificationState.Status ?? string.Empty);
        }

        [SafeLogDevices]
        private DeviceNotifiedStateEventData CreateNewDeviceNotifiedStateEventData(DateTime updatedUTC, long? sequence, DateTime? alertSentUtc, EHCP_EVENT eventId, string status)
        {
            return new DeviceNotifiedStateEventData
            {
                UpdatedUtc = updatedUTC,
                Sequence = sequence,
                AlertSentUtc = alertSentUtc,
                EventType = eventId,
                Status = status
            };
        }

        /// <summary>
        /// Null and empty id lists both end without opening a database context.
        /// </summary>
        [SafeLogDevices]
        public void SetPairedDeviceOnlineState(List<int> panelDeviceNotificationStateIds, DateTime? alertSentTime)
        {
            if (panelDeviceNotificationStateIds == null) panelDeviceNotificationStateIds = new List<int>();

            if (panelDeviceNotificationStateIds.Any())
            {
                using HC_DBEntities entities = new HC_DBEntities();
                // ToList loads the matching rows before they are changed; ids with no row are
                // ignored, and a repeated id still matches its row once.
                foreach (PanelDeviceNotificationState pdns in entities.PanelDeviceNotificationState.Where(o => panelDeviceNotificationStateIds.Contains(o.Id)).ToList())
                {
                    // Passing a null alertSentTime clears the stamp on every selected row.
                    pdns.AlertSentUtc = alertSentTime;
                }
                // One SaveChanges writes all changed rows together.
                entities.SaveChanges();
            }
        }

        /// <summary>
        /// Adds the device status list from alert message.
        /// </summary>
        /// <param name="alert">The alert.</param>
        [SafeLogDevices]
        public void AddDeviceStatusListFromAlertMessage(IAlertMsg alert)
        {
            // Alerts whose SpecificEvent is not a device status info, or whose list is empty, are
            // ignored.
            if (alert.SpecificEvent is IEHCP_DEVICES_STATUS_INFO deviceStatus && deviceStatus.DeviceStatusList.Any())
            {
                using HC_DBEntities entities = new HC_DBEntities();
                // The panel is found by account number; with no match, nothing is logged.
                var CP = entities.CpTbl.FirstOrDefault(o => o.Account == alert.panelAccount);
                if (CP != null)
                {
                    var devicelist = new List<DeviceStatusLog>();
                    foreach (IDeviceStatusLog dv in deviceStatus.DeviceStatusList)
                    {
                        // Family and device number must match; a status entry that matches no
                        // installation of this panel is skipped with no error.
                        var device = CP.InstallationTbl.FirstOrDefault(x => x.iDeviceFamily == (int)dv.Family &&
                                                                            x.iDevRoomId == dv.DeviceId);
                        if (device != null)
                        {
                            // LogType comes from the list and is the same for every entry, and
                            // DateTime is the panel's UTC time from the alert, not the server
                            // time.
                            var deviceStatusLog = new DeviceStatusLog
                            {
                                CpId = CP.CpId,
                                LogType = (byte)deviceStatus.DeviceStatusList.LogType,
                                DateTime = alert.PanelUtcTime,
                                iInstallationId = device.iInstallationId,
                                FamilyId = (Int32)dv.Family,
                                DevRoomId = dv.DeviceId,
                                Tampered = dv.IsTampered,
                                BatteryLow = (int)dv.IsBatteryLow,
                                RFLevel = dv.RFLevel,
                                BatteryLevel = dv.BatteryLevel,
                                ExternalPowerStatus = (int)dv.ExternalPowerStatus,
                            };
                            devicelist.Add(deviceStatusLog);
                        }

                    }
                    // The context is saved only when at least one status entry matched an
                    // installation.
                    if (devicelist.Any())
                    {
                        entities.DeviceStatusLog.AddRange(devicelist);
                        entities.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Updates the device error HNDLER identifier.
        /// </summary>
        /// <param name="panelId">The panel identifier.</param>
        /// <param name="errorHndlerId">The error HNDLER identifier.</param>
        [SafeLogDevices]
        public void UpdateDeviceErrorHndlerId(int panelId, int errorHndlerId, int? devRoomId = default)
        {
            using HC_DBEntities entities = new HC_DBEntities();
            var devices = entities.InstallationTbl.Where(o => o.iCpId == panelId);
            // A panel with no installations ends the method without saving.
            if (!devices.Any()) return;

            // A null or zero devRoomId means every installation of the panel is updated; for
            // example, devRoomId 5 keeps only installations whose iDevRoomId is 5.
            if (devRoomId != null && devRoomId != 0)
            {
                devices = devices.Where(o => o.iDevRoomId == devRoomId.Value);
                if (!devices.Any()) return;
            }

            // The query runs again here, and the loaded entities are tracked, so the assignments
            // below are written by SaveChanges.
            foreach (var deviceInfo in devices)
            {
                deviceInfo.iErrorHndlerId = errorHndlerId;
            }
            entities.SaveChanges();
        }
    }
}
