using System.Linq;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        public IDeviceNotifiedState GetDeviceNotifiedState(string panelAccount, int deviceId)
        {
            IDeviceNotifiedState deviceNotifiedState = null;
            // An unknown account yields panel id 0, and the lookup below still runs with that id.
            int panelId = GetPanelId(panelAccount);
            deviceNotifiedState = GetDeviceNotifiedState(panelId, deviceId);
            return deviceNotifiedState;
        }

        /// <summary>
        /// Sets the notification event type for the supplied panel and device.
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="deviceNumber"></param>
        /// <param name="notificationEventType"></param>
        public void SetAlertSent(int panelId, int deviceNumber, Infrastructure.Enums.AdlEventModel.EHCP_EVENT notificationEventType)
        {
            using (HC_DBEntities db = new HC_DBEntities())
            {
                // Matches on panel, device and event together; a missing row is skipped silently
                // and nothing is created, so an alert for a state that was never recorded leaves
                // no timestamp.
                PanelDeviceNotificationState notificationState = db.PanelDeviceNotificationState.FirstOrDefault(o => o.InstallationTbl.iCpId == panelId && o.InstallationTbl.iDevRoomId == deviceNumber && o.EventId == (int)notificationEventType);
                if (notificationState != null)
                {
                    // Stored in UTC from the injected provider, so the value does not depend on
                    // the server's local time zone.
                    notificationState.AlertSentUtc = _dateTimeProvider.Get(DateTimeProviderTypeEnum.UTC).Value;
                    db.SaveChanges();
                }
            }
        }
        
        /// <summary>
        /// Gets the device type by from ActivityDeviceId from the ActvtDevTbl table.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <returns></returns>
        public string GetDeviceTypeFromActvtDevTbl(int deviceType)
        {
            string deviceTypeString = string.Empty;
            using (HC_DBEntities db = new HC_DBEntities())
            {
                ActvtDevTbl query = db.ActvtDevTbl.FirstOrDefault(o => o.ActivityDevId == deviceType);
                // An unknown device type gives an empty string rather than null, so callers can
                // use the result without a null check.
                deviceTypeString = query != null ? query.ActivityDevType : string.Empty;
            }
            return deviceTypeString;
        }

        /// <summary>
        /// Gets the panel ID based on it's Account. 0 is returned if not found.
        /// </summary>
        /// <param name="panelAccount"></param>
        /// <returns></returns>
        public int GetPanelId(string panelAccount)
        {
            int retVal = 0;
            using (HC_DBEntities db = new HC_DBEntities())
            {
                CpTbl panel = db.CpTbl.FirstOrDefault(o => o.Account == panelAccount);
                // Zero stands for "not found", so a panel whose real id is 0 would be
                // indistinguishable from a missing one.
                retVal = panel == null ? 0 : panel.CpId;
            }
            return retVal;
        }

        /// <summary>
        /// Check the database if this panel has combined bath rooms enabled.
        /// </summary>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public bool PanelHasCombinedBathRoom(int panelId)
        {
            bool retVal = false;
            int combined = 20;
            using (HC_DBEntities db = new HC_DBEntities())
            {
                // Group 20 marks a device as part of a combined bathroom; any one such device on
                // the panel is enough to return true.
                InstallationTbl device = db.InstallationTbl.FirstOrDefault(o => o.iCpId == panelId && o.iAssociatedDevGroup == combined);

                retVal = (device != null);
            }
            return retVal;
        }
        
        /// <summary>
        /// Retrieves the push data of the mobile application with the given application type and device identifier
        /// </summary>
        /// <param name="applicationType"></param>
        /// <param name="deviceIdentifier"></param>
        /// <returns></returns>
        public IMobileApplicationPushData GetMobileApplicationPushData(string applicationType, string deviceIdentifier)
        {
            IMobileApplicationPushData retVal = null;

            using (HC_DBEntities db = new HC_DBEntities())
            {
                // The join requires the mobile registration to be linked to a device whose panel
                // exists in CpTbl; registrations without one are never returned.
                var qry = (from mob in db.MobileApplicationDevices
                           join panel in db.CpTbl on mob.InstallationTbl.iCpId equals panel.CpId
                           where mob.MobileApplication.ApplicationType == applicationType
                            && mob.MobileApplication.DeviceIdentifier == deviceIdentifier
                           select new { Mobile = mob.MobileApplication, Panel = panel, Device = mob.InstallationTbl }).FirstOrDefault();

                // Returns null when no registration matches, without calling the overload.
                if (qry == null)
                    return retVal;

                // The overload receives only the panel id and the device label, not the whole
                // panel or device row.
                retVal = GetMobileApplicationPushData(qry.Mobile, qry.Panel.CpId, qry.Device.sLabel);
            }

            return retVal;
        }
    }
}
