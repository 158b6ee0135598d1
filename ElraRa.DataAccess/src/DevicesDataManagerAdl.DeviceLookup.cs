/*
 * Looks up device installation rows in the database by row identifier, by panel, by mobile app
 * pairing or by phone number, and builds a device's notified-state record. Each method opens its
 * own short-lived HC_DBEntities context, queries it, and turns the found row into a device object
 * through LoadDeviceDetails before the context is disposed. Every catch block rethrows the
 * exception unchanged. The notified-state method gathers the stored event rows for one device,
 * then chooses between battery trouble and battery restore by their notified times and attaches
 * that event's original message.
 */
using System;
using System.Linq;
using PostSharp.Extensibility;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Transactions;
using System.Net.NetworkInformation;
using System.Globalization;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Data Access for Devices objects
    /// </summary>
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        #region IDevicesDataManager Members
        
        /// <summary>
        /// Gets the device id according to Row Id
        /// </summary>
        /// <param name="deviceIdentifier">row id</param>
        public int GetDeviceIdByDeviceIdentifier(string deviceIdentifier)
        {
            try
            {
                // A new context per call means no entity is kept between calls; everything read is
                // used before the using block disposes it.
                using (var context = new HC_DBEntities())
                {
                    // If several rows share this RowId, FirstOrDefault takes one of them, and the
                    // query sets no order.
                    var device = context.InstallationTbl.FirstOrDefault(o => o.RowId == deviceIdentifier);

                    if (device == null)
                    {
                        // No match returns 0 instead of throwing, so 0 is the not-found value
                        // here.
                        return 0;
                    }
                    else
                    {
                        return device.iInstallationId;
                    }
                }
            }
            catch (Exception ex)
            {

                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Returns a device by RowId
        /// </summary>
        /// <param name="rowId">The Row Id number of the device.</param>
        public IDeviceAdl GetDeviceByRowId(string rowId)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // device is null when no row matches, and it is passed to LoadDeviceDetails as
                    // it is.
                    var device = context.InstallationTbl.FirstOrDefault(o => o.RowId == rowId);
                    // LoadDeviceDetails runs inside the using block, so the context is still open
                    // while it works.
                    var d = LoadDeviceDetails(device);
                    return d;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a device by panel ID and RowId
        /// </summary>
        /// <param name="rowId">The Row Id number of the device.</param>
        /// <param name="panelId">The panel ID.</param>
        public IDeviceAdl GetDeviceByRowId(string rowId, int panelId)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // Matching on both panel id and RowId limits the lookup to rows of that one
                    // panel.
                    var device = context.InstallationTbl.FirstOrDefault(o => o.iCpId == panelId && o.RowId == rowId);
                    var d = LoadDeviceDetails(device);
                    return d;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the phone number of the first mobile application linked to the device's Id, or
        /// an empty string when none is linked.
        /// </summary>
        public string GetUserMobileAppByDeviceId(IDeviceAdl device)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    var mobileApp = context.MobileApplicationDevices.Where(o => o.DeviceId == device.Id).Select(o => o.MobileApplication).FirstOrDefault();
                    if(mobileApp != null)
                    {
                        return mobileApp.PhoneNumber;
                    }
                    else
                    {
                        return string.Empty;
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the device paired by the user name and mobile device Id
        /// </summary>
        /// <param name="userId">user id</param>
        /// <param name="MobileId">mobile device Id</param>
        public IDeviceAdl GetDeviceByUserMobileApp(int userId, string MobileId)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // Navigates through MobileApplication to match both the owning user and the
                    // mobile identifier, then projects to the linked installation row.
                    var device = context.MobileApplicationDevices.Where(o => o.MobileApplication.UserId == userId && o.MobileApplication.DeviceIdentifier == MobileId).Select(o => o.InstallationTbl).FirstOrDefault();
                    var d = LoadDeviceDetails(device);
                    return d;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the device paired by mobile telephone number
        /// </summary>
        /// <param name="mobilePhone">mobile telephone number</param>
        public IDeviceAdl GetDevicePairedByByMobilePhone(MobilePhoneNumberDto mobilePhone)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // The stored PhoneNumber has to equal the E164FormatNumber string exactly for
                    // a pairing to match.
                    var device = context.MobileApplicationDevices.Where(mob => mob.MobileApplication != null && mob.MobileApplication.PhoneNumber == mobilePhone.E164FormatNumber).Select(o => o.InstallationTbl).FirstOrDefault();
                    // Returns null when no pairing exists, without calling LoadDeviceDetails.
                    var d = device != null ? LoadDeviceDetails(device) : null;
                    return d;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns the notified state of a device
        /// </summary>
        /// <param name="panelId">The panel ID.</param>
        /// <param name="deviceId">The device ID.</param>
        public IDeviceNotifiedState GetDeviceNotifiedState(int panelId, int deviceId)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // deviceId is matched against iDevRoomId, not the installation id. The query
                    // is deferred: the foreach below runs it once and the FirstOrDefault further
                    // down runs it again.
                    var list = context.PanelDeviceNotificationState.Where(o => o.InstallationTbl.iCpId == panelId && o.InstallationTbl.iDevRoomId == deviceId);
                    // The result object comes from the IoC container, and only DeviceId, the event
                    // data and OriginalMessage are set on it here.
                    var entity = IocManager.Instance.Resolve<IDeviceNotifiedState>();
                    entity.DeviceId = deviceId;
                    foreach (var item in list)
                    {
                        // The numeric EventId becomes an invariant-culture string such as "5" and
                        // Enum.Parse then yields (EHCP_EVENT)5. Numeric strings parse even when no
                        // enum member has that value.
                        EHCP_EVENT eventType =  (EHCP_EVENT)Enum.Parse(typeof(EHCP_EVENT), item.EventId.ToString(CultureInfo.InvariantCulture));
                        var deviceNotifiedStateEventData = new DeviceNotifiedStateEventData
                        {
                            UpdatedUtc = item.UpdatedUTC,
                            Sequence = item.Sequence,
                            AlertSentUtc = item.AlertSentUtc,
                            EventType = eventType
                        };
                        // Each stored row is added under its event type.
                        entity.NotifiedStateEvents.Add(eventType, deviceNotifiedStateEventData);
                    }
                    // These times are nullable; null means no row of that event type was read.
                    var batteryTroubleNotifiedTime = entity.NotifiedStateEvents.GetNotifiedTimeFor(EHCP_EVENT.BATTERY_TROUBLE);
                    var batteryRestoreNotifiedTime = entity.NotifiedStateEvents.GetNotifiedTimeFor(EHCP_EVENT.BATTERY_RESTORE);
                    int eventid = 0;
                    // Trouble is chosen when a trouble time is stored and either no restore time
                    // exists or trouble is later than restore. Restore is chosen in every other case.
                    if (batteryTroubleNotifiedTime != null && (batteryRestoreNotifiedTime == null || batteryTroubleNotifiedTime.Value > batteryRestoreNotifiedTime.Value))
                    {
                        // For example, trouble at 10:00 with restore at 09:00 picks trouble, while
                        // equal times pick restore.
                        eventid = (int)EHCP_EVENT.BATTERY_TROUBLE;
                    }
                    else
                    {
                        eventid = (int)EHCP_EVENT.BATTERY_RESTORE;
                    }
                    // This queries the database a second time to fetch the row of the chosen
                    // battery event. If no such row exists, OriginalMessage keeps the value the
                    // resolved instance had.
                    var deviceNotifiedOriginalMsg = list.FirstOrDefault(o => o.EventId == eventid);
                    if (deviceNotifiedOriginalMsg != null)
                    {
                        entity.OriginalMessage = deviceNotifiedOriginalMsg.OriginalMessage;
                    }
                    
                    return entity;
                    
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
