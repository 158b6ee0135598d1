/*
 * Stores device-to-device associations for an account's installations, and records the latest
 * notification sequence sent for each device or mobile application and event type.
 * SaveDeviceAssociations loads all of the account's installations and has
 * SaveDeviceAssociationsForDevice replace the parent device's association rows. It then saves once
 * and tells each resolved IDeviceAssociationNotifyExt subscriber. The panel-number overload of
 * SetPanelDeviceNotificationSent finds the installation row and hands off to the identifier
 * overload. Both notification-state methods insert a row the first time they see a device and
 * event, and later update it only when the incoming sequence is higher. Each public method opens
 * its own context and rethrows any exception unchanged.
 */
using LORRITOR.Bumblebee.Events;
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using DeviceAssociation = ElraRa.DataAccess.ADLDbModel.DeviceAssociation;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        /// <summary>
        /// Save device associations which may be a single device, a USB extension device connected to a single device(USB extension panel) or USB extension station connected to a single device(USB extension panel)
        /// </summary>
        /// <param name="accountIdentifier"></param>
        /// <param name="device"></param>
        public void SaveDeviceAssociations(string accountIdentifier, IDeviceAdl device)
        {
            try
            {
                using (HC_DBEntities ctx = new HC_DBEntities())
                {
                    // The timestamp comes from the SQL Server clock, so every association row
                    // written in this call gets the same UpdatedUtc.
                    DateTime dbTimeUtc = _dateTimeProvider.Get(DateTimeProviderTypeEnum.SqlServerUtcNow).Value;
                    // The account's installations are loaded once, so the parent and each related
                    // device can be matched in memory. A related device that belongs to another
                    // account is not found and is skipped.
                    List<InstallationTbl> allDbDevices = ctx.InstallationTbl.Where(o => o.CpTbl.Account == accountIdentifier).ToList();

                    // This only stages removals and additions on the context; nothing reaches the
                    // database until the SaveChanges below.
                    SaveDeviceAssociationsForDevice(device, allDbDevices, ctx, dbTimeUtc);

                    // A single SaveChanges commits the deletion of the old rows and the insertion
                    // of the new ones together.
                    ctx.SaveChanges();

                    // Subscribers are told only after the save succeeds. If SaveChanges throws, no
                    // subscriber is called.
                    NotifyOnDeviceAssociationUpdated(accountIdentifier, device);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Update the subscribers that device associations have been updated (like the allarmserver) so they can update their internal cache
        /// </summary>
        /// <param name="device"></param>
        private void NotifyOnDeviceAssociationUpdated(string accountIdentifier, IDeviceAdl device)
        {
            try
            {
                // Subscribers run in resolution order. If one throws, the later ones are not
                // called, and the exception reaches the caller even though the associations are
                // already saved.
                foreach (IDeviceAssociationNotifyExt subscriber in IocManager.Instance.ResolveAll<IDeviceAssociationNotifyExt>())
                {
                    subscriber.OnDeviceAssociationUpdated(device, accountIdentifier);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        
        private void SaveDeviceAssociationsForDevice(IDeviceAdl device, List<InstallationTbl> allDbDevices, HC_DBEntities ctx, DateTime dbTimeUtc)
        {
            try
            {
                // Single throws if the device identifier matches no installation of the account,
                // or more than one. In that case nothing has been staged yet.
                InstallationTbl deviceTblEntry = allDbDevices.Single(o => o.RowId == device.DeviceIdentifier);
                // Every row where this device is the parent is removed, so the saved set fully
                // replaces the old one; an empty DeviceAssociations list clears them all. Rows
                // where this device is the associated side are left alone.
                ctx.DeviceAssociation.RemoveRange(ctx.DeviceAssociation.Where(o => o.ParentDeviceId == deviceTblEntry.iInstallationId).ToList());

                // Associations without a RelatedDevice are ignored.
                foreach (IDeviceAssociation deviceAssociation in device.DeviceAssociations.Where(o => o.RelatedDevice != null))
                {
                    // A related identifier that is not among the account's installations gives
                    // null, and that association is dropped without error.
                    var associatedDevice = allDbDevices.FirstOrDefault(o => o.RowId == deviceAssociation.RelatedDevice.DeviceIdentifier);
                    if (associatedDevice != null)
                    {
                        // Each row gets a fresh Guid and stores the association type as its int
                        // value. Setting the navigation properties lets the context fill in both
                        // foreign keys.
                        DeviceAssociation association = new DeviceAssociation()
                        {
                            Id = Guid.NewGuid(),
                            AssociationType = (int)deviceAssociation.AssociationType,
                            ParentDevice = deviceTblEntry,
                            AssociatedDevice = associatedDevice,
                            UpdatedUtc = dbTimeUtc,
                        };
                        ctx.DeviceAssociation.Add(association);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true if any installation has this serial and hardware type. With a userId,
        /// installations whose account lists that user in AccountUsers are excluded. All is true on
        /// an empty collection, so accounts with no users still count. With a null userId, every
        /// match counts.
        /// </summary>
        public bool CheckDeviceSerialExists(string serialNumber, Infrastructure.Enums.Adl.AdlHardwareDeviceTypeEnum hardwareDeviceType, int? userId = default)
        {
            try
            {
                using (HC_DBEntities ctx = new HC_DBEntities())
                {
                    return ctx.InstallationTbl.Any(o => o.Serial == serialNumber &&
                    o.HardwareType == (int)hardwareDeviceType &&
                    //exclude the device this user created
                    (userId == null ||
                    o.CpTbl.AccountUsers.All(z => z.CmsUserId != userId)
                    ));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Set the given notification for the panel as sent by the alarmserver or mobile 
        /// </summary>
        /// <param name="deviceNumber"></param>
        /// <param name="panelId"></param>
        /// <param name="notificationEventType"></param>
        public void SetPanelDeviceNotificationSent(int deviceNumber, int panelId, Infrastructure.Enums.AdlEventModel.EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "", DateTime? updatedTimeUtc = null)
        {
             
            try
            {
                using (HC_DBEntities ctx = new HC_DBEntities())
                {
                    // The device is found by panel id and device number. If there is no match,
                    // nothing is recorded and no error is raised.
                    var device = ctx.InstallationTbl.FirstOrDefault(o => o.iCpId == panelId && o.iDevRoomId == deviceNumber);
                    if (device != null)
                    {
                        // The identifier overload opens its own context, separate from this one,
                        // and does the insert or update.
                        SetPanelDeviceNotificationSent(device.RowId, notificationEventType, sequence, orignalMessage, status, updatedTimeUtc);
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }


        /// <summary>
        /// Set the given notification for the panel as sent by the alarmserver or mobile 
        /// </summary>
        /// <param name="deviceIdentifier"></param>
        /// <param name="notificationEventType"></param>
        /// <param name="sequence"></param>
        public void SetPanelDeviceNotificationSent(string deviceIdentifier, Infrastructure.Enums.AdlEventModel.EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "", DateTime? updatedTimeUtc = null)
        {
             
            try
            {
                using (HC_DBEntities ctx = new HC_DBEntities())
                {
                    DateTime nowUtc = _dateTimeProvider.Get(DateTimeProviderTypeEnum.SqlServerUtcNow).Value;
                    // A null status is stored as an empty string.
                    string statusNotNull = status == null ? string.Empty : status;
                    // A caller-supplied time takes precedence over the database clock.
                    DateTime useUtc = updatedTimeUtc ?? nowUtc;
                    // There is one tracking row per device identifier and event type.
                    var exists = ctx.PanelDeviceNotificationState.FirstOrDefault(o => o.InstallationTbl.RowId == deviceIdentifier && o.EventId == (int)notificationEventType);
                    if (exists == null)
                    {
                        //create new tracking
                        var dev = ctx.InstallationTbl.FirstOrDefault(o => o.RowId == deviceIdentifier); //select the device
                        var newEntry = new PanelDeviceNotificationState();
                        newEntry.InstallationTbl = dev;
                        newEntry.EventId = (int)notificationEventType;
                        newEntry.Status = statusNotNull;
                        newEntry.Sequence = sequence;
                        newEntry.OriginalMessage = orignalMessage;
                        newEntry.UpdatedUTC = useUtc;
                        ctx.PanelDeviceNotificationState.Add(newEntry);
                        // The first report for a device and event is stored whatever its sequence
                        // value.
                        ctx.SaveChanges();
                        return;
                    }

                    //only update the sequencer number if it is more than the last sent
                    if (exists.Sequence < sequence)
                    {
                        exists.Sequence = sequence;
                        exists.UpdatedUTC = useUtc;
                        exists.OriginalMessage = orignalMessage;
                        exists.Status = statusNotNull;
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }


        /// <summary>
        /// Same insert-or-advance logic as the panel version, but keyed on the mobile application's
        /// DeviceIdentifier. The time written is always the database clock, since no time parameter
        /// exists.
        /// </summary>
        public void SetMobileApplicationNotificationSent(string deviceIdentifier, Infrastructure.Enums.AdlEventModel.EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "")
        {
            try
            {
                using (HC_DBEntities ctx = new HC_DBEntities())
                {
                    DateTime nowUtc = _dateTimeProvider.Get(DateTimeProviderTypeEnum.SqlServerUtcNow).Value;
                    string statusNotNull = status == null ? string.Empty : status;
                    var exists = ctx.MobileApplicationNotificationState.FirstOrDefault(o => o.MobileApplication.DeviceIdentifier == deviceIdentifier && o.EventId == (int)notificationEventType);
                    if (exists == null)
                    {
                        //create new tracking
                        var dev = ctx.MobileApplications.FirstOrDefault(o => o.DeviceIdentifier == deviceIdentifier); //select the mobile application
                        var newEntry = new MobileApplicationNotificationState();
                        newEntry.MobileApplication = dev;
                        newEntry.EventId = (int)notificationEventType;
                        newEntry.Status = statusNotNull;
                        newEntry.Sequence = sequence;
                        newEntry.OriginalMessage = orignalMessage;
                        newEntry.UpdatedUTC = nowUtc;
                        ctx.MobileApplicationNotificationState.Add(newEntry);
                        ctx.SaveChanges();
                        return;
                    }

                    //only update the sequencer number if it is more than the last sent
                    if (exists.Sequence < sequence)
                    {
                        exists.Sequence = sequence;
                        exists.UpdatedUTC = nowUtc;
                        exists.OriginalMessage = orignalMessage;
                        exists.Status = statusNotNull;
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
