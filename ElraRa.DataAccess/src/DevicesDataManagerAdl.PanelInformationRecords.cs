/*
 * Saves a panel's reported information records into the database in one context. The method first
 * deletes the devices listed for deletion. It then creates or updates each listed device,
 * replacing its attributes and clearing its associations. A second pass rebuilds the associations,
 * after which the file history and the panel row (configuration, production data, version,
 * attributes) are updated. Everything is committed by a single SaveChanges, and only after that
 * are delete listeners notified with the installation ids of the removed devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Entites.ConfigFileGeneration;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Device.Ext;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        /// <summary>
        /// The step order matters: deletes and device upserts must come before the association
        /// pass, and notifications run only after the commit so listeners see the deleted state. If
        /// SaveChanges throws, no listener is notified.
        /// </summary>
        [DeviceDataAccessAspect]
        public void SavePanelInformationRecords(IPanelInformationRecords panelInformationRecords)
        {
            //kvuli starymu PC a neAdl definici musim zapinat adl defici
            SetPanelSupportsDeviceSync(panelInformationRecords.PanelId);
            // One UTC timestamp is taken up front and reused, so every Created/Updated value
            // written in this call is identical.
            var dbTimeUtc = _dateTimeProvider.Get(DateTimeProviderTypeEnum.UTC).Value;
            using (var ctx = new HC_DBEntities())
            {
                #region Delete Devices of panel
                // All devices of the panel are loaded once, and both the delete and the update
                // lookups match against this in-memory list by RowId equal to DeviceIdentifier.
                var devicesDb = ctx.InstallationTbl.Where(o => o.iCpId == panelInformationRecords.PanelId).ToList();

                var deviceIdentifiersToDelete = panelInformationRecords.Items.ToDelete.Select(o => o.DeviceIdentifier).ToList();
                // Identifiers in ToDelete with no matching row are ignored without error.
                var toDelete = devicesDb.Where(o => deviceIdentifiersToDelete.Contains(o.RowId)).ToList();

                DeleteDevices(ctx, toDelete, panelInformationRecords.PanelId, dbTimeUtc);
                #endregion

                #region  Update devices 
                var devicesUpdated = new List<InstallationTbl>();
                foreach (var deviceAdl in panelInformationRecords.Items.ToUpdate)
                {
                    var deviceDb = devicesDb.FirstOrDefault(o => o.RowId == deviceAdl.DeviceIdentifier);
                    if (deviceDb == null)
                    {
                        // Activity type, room id, label and CreatedUtc are set only when the row
                        // is created. For an existing row these fields are left as stored.
                        deviceDb = new InstallationTbl()
                        {
                            iCpId = panelInformationRecords.PanelId,
                            RowId = deviceAdl.DeviceIdentifier,
                            iActivityDevId = (int)deviceAdl.ActivityType,
                            iDevRoomId = deviceAdl.DeviceId,
                            sLabel = deviceAdl.Label,
                            CreatedUtc = dbTimeUtc,
                        };
                    }

                    deviceDb.UpdatedUtc = dbTimeUtc;//must be first property set as order set the device attribites defined from InstallationTbl
                    deviceDb.iDeviceFamily = deviceAdl.DeviceFamily;
                    deviceDb.Serial = deviceAdl.Serial;
                    // BaseDeviceType is cleared to null when the record has none, whereas
                    // HardwareType below keeps its stored value when the record has none.
                    deviceDb.BaseDeviceType = deviceAdl.BaseDeviceType == null ? null : (int?)deviceAdl.BaseDeviceType.Value;

                    if (deviceAdl.RegistrationProcessHasValue())
                    {
                        // In effect the start time is written whenever the stored value is null or
                        // differs. For example, stored null or stored 10:00 against incoming 10:05
                        // is overwritten, while an equal value is left untouched.
                        if ((deviceDb.OpenPairingUtc != null && deviceDb.OpenPairingUtc != deviceAdl.RegistrationProcessStartUtc) || deviceDb.OpenPairingUtc == null)
                        {
                            deviceDb.OpenPairingUtc = deviceAdl.RegistrationProcessStartUtc;
                        }
                    }

                    if (deviceAdl.HardwareType != null)
                    {
                        deviceDb.HardwareType = (int)deviceAdl.HardwareType.Value;
                    }

                    #region Attributes
                    // Attributes are replaced wholesale, so keys missing from the record disappear
                    // from the database. The old rows are removed from both the DbSet and the
                    // navigation collection before the new rows, with fresh Guids and enum-name
                    // keys, are attached to both.
                    ctx.DeviceAttributes.RemoveRange(deviceDb.DeviceAttributes);
                    deviceDb.DeviceAttributes.Clear();
                    foreach (var attributeAdl in deviceAdl.DeviceAttributes)
                    {
                        var attributeDb = new DeviceAttributes()
                        {
                            Id = Guid.NewGuid(),
                            InstallationTbl = deviceDb,
                            AttributeKey = attributeAdl.Key.ToString(),
                            AttributeValue = attributeAdl.Value,
                        };
                        deviceDb.DeviceAttributes.Add(attributeDb);
                        ctx.DeviceAttributes.Add(attributeDb);
                    }
                    #endregion

                    #region device associations
                    // Associations where this device is the associated side are dropped here and
                    // recreated in the second pass below.
                    ctx.DeviceAssociation.RemoveRange(deviceDb.DeviceAssociationAssociatedDevice);
                    deviceDb.DeviceAssociationAssociatedDevice.Clear();
                    #endregion

                    // New and existing rows both go through AddOrUpdate. They are collected in
                    // devicesUpdated so the association pass can resolve devices from this same
                    // batch.
                    ctx.InstallationTbl.AddOrUpdate(deviceDb);
                    devicesUpdated.Add(deviceDb);
                }
                #endregion

                #region Device association for deviceBinent devices
                // This is a separate loop because an association can refer to another device in
                // the batch, which exists in devicesUpdated only once the first loop has finished.
                foreach (var deviceAdl in panelInformationRecords.Items.ToUpdate)
                {
                    SaveDeviceAssociationsForDevice(deviceAdl, devicesUpdated, ctx, dbTimeUtc);
                }
                #endregion

                //Update of file history
                AddToPanelFileHistory(ctx, panelInformationRecords, dbTimeUtc);

                // If the panel row is missing, device changes are still saved but every
                // panel-level update is skipped.
                var panelDb = ctx.CpTbl.FirstOrDefault(o => o.CpId == panelInformationRecords.PanelId);
                if (panelDb != null)
                {
                    #region   CpTbl configuration
                    if (panelInformationRecords.PanelConfiguration != null)
                    {
                        panelDb.ActivityReportInterval = panelInformationRecords.PanelConfiguration.ActivityReportIntervalMinutes;
                        panelDb.NoActivityReportInterval = panelInformationRecords.PanelConfiguration.NoActivityReportInterval;

                        // The periodic test period is kept as stored when the configuration does
                        // not carry one.
                        if (panelInformationRecords.PanelConfiguration.PeriodicTestPeriod != null)
                        {
                            panelDb.PeriodicTestPeriod = panelInformationRecords.PanelConfiguration.PeriodicTestPeriod.Value;
                        }

                        panelDb.ClearPossibleFallFromSameActivityType = panelInformationRecords.PanelConfiguration.ClearPossibleFallFromSameActivityType;

                        // These flags come from the active-communications flags value; for
                        // example, Cellular|Ethernet sets both to true, and Ethernet alone sets
                        // only StunEthernetActive.
                        panelDb.StunCellularActive = panelInformationRecords.PanelConfiguration.CommunicationModules.ActiveCommunicationsForPanel.HasFlag(PanelCommunicationModuleTypes.Cellular);
                        panelDb.StunEthernetActive = panelInformationRecords.PanelConfiguration.CommunicationModules.ActiveCommunicationsForPanel.HasFlag(PanelCommunicationModuleTypes.Ethernet);

                        panelDb.EnabledCommunicationModules = (int)panelInformationRecords.PanelConfiguration.CommunicationModules.EnabledCommunicationModules;
                        panelDb.OnboardCommunicationModules = (int)panelInformationRecords.PanelConfiguration.CommunicationModules.OnboardCommunicationModules;
                    }
                    #endregion

                    #region Panel production information
                    UpdateProductionInformation(panelDb, panelInformationRecords.PanelProductionInformation);
                    #endregion

                    #region Panel Version
                    if (panelInformationRecords.PanelVersion != null)
                    {
                        // Version parts are stored as strings, and the memory map value is stored
                        // as the build version.
                        panelDb.MajorSoftwareVersion = panelInformationRecords.PanelVersion.Major.ToString();
                        panelDb.MinorSoftwareVersion = panelInformationRecords.PanelVersion.Minor.ToString();
                        panelDb.MicroSoftwareVersion = panelInformationRecords.PanelVersion.Micro.ToString();
                        panelDb.BuildVersion = panelInformationRecords.PanelVersion.MemoryMap;
                    }
                    #endregion

                    #region Attributes
                    UpdatePanelAttributes(ctx, panelInformationRecords, panelDb, dbTimeUtc);

                    // The device type is only ever promoted to AttendedCollector here; a panel
                    // already stored with that type is never changed back by this code.
                    if (panelDb.DeviceType != (int)PanelDeviceTypes.AttendedCollector && panelInformationRecords.PanelDeviceType == PanelDeviceTypes.AttendedCollector)
                    {
                        panelDb.DeviceType = (int)PanelDeviceTypes.AttendedCollector;
                    }
                    #endregion
                }

                // This single commit covers the deletes, device upserts, attributes, associations,
                // file history and panel changes.
                ctx.SaveChanges();

                // The ids are read from the entities loaded before the delete, so they remain
                // available after the commit.
                PostDeleteDevicesNotify(toDelete.Select(o => o.iInstallationId).ToList());
            }
        }

        /// <summary>
        /// Notifies listeners once per deleted installation id, in the order the ids are given.
        /// </summary>
        [DeviceDataAccessAspect]
        private void PostDeleteDevicesNotify(List<int> devicesDeletedIds)
        {
            foreach (var devDelPostNotify in devicesDeletedIds)
            {
                NotifyOnSpecificDeviceDeleted(devDelPostNotify);
            }
        }

        [DeviceDataAccessAspect]
        private void NotifyOnSpecificDeviceDeleted(int deviceInstallationId)
        {
            // All registered IDeviceSpecificDeletedNotifyExt implementations are resolved again
            // for each id. With no registrations, nothing happens.
            foreach (var dev in Infrastructure.Infrastructure.Ioc.IocManager.Instance.ResolveAll<IDeviceSpecificDeletedNotifyExt>())
            {
                dev.Notify(deviceInstallationId);
            }
        }

        /// <summary>
        /// Upserts panel attributes by key string. Unlike device attributes, panel attributes
        /// absent from the record are not removed, so stale keys persist.
        /// </summary>
        [DeviceDataAccessAspect]
        private void UpdatePanelAttributes(HC_DBEntities ctx, IPanelInformationRecords panelInformationRecords, CpTbl panelDb, DateTime dbTimeUtc)
        {
            foreach (var panelAttribute in panelInformationRecords.PanelAttributes)
            {
                // The match is an exact, case-sensitive comparison against the enum name of the
                // key.
                var panelAttrDb = panelDb.PanelAttributes.FirstOrDefault(o => o.AttributeKey.Equals(panelAttribute.Key.ToString()));
                if (panelAttrDb == null)
                {
                    panelAttrDb = new PanelAttributes()
                    {
                        Id = Guid.NewGuid(),
                        AttributeKey = panelAttribute.Key.ToString()
                    };
                    panelDb.PanelAttributes.Add(panelAttrDb);
                    ctx.PanelAttributes.Add(panelAttrDb);
                }
                panelAttrDb.UpdatedUtc = dbTimeUtc;
                // Values are trimmed before storage, whereas the additional attribute values
                // written below are stored untrimmed.
                panelAttrDb.AttributeValue = panelAttribute.Value.Trim();
            }

            // These are the additional attributes in their database-ready form, merged into the
            // built configuration data below.
            var additionalAttributes = panelInformationRecords.PanelAttributes.AdditionalAttributeCollection.GetAttributesForDbSave();

            // The configuration attributes are built from the converter form of the additional
            // attributes, together with mobile operators, dialing plans, dialing destinations and
            // only those records whose type is PanelConfiguration.
            var panelConfigAttributes = PanelConfigurationAttributesBuilderHelper.BuildPanelConfigurationAttributesByConfigFileFieldsList(panelInformationRecords.PanelAttributes.AdditionalAttributeCollection.GetAttributesForConverter(), panelInformationRecords.MobileOperators, panelInformationRecords.DialingPlans, panelInformationRecords.DialingDestinations, panelInformationRecords.Items.Where(o => o.ItemType == PanelInformationRecordRecordTypeEnum.PanelConfiguration).ToList());

            foreach (var additionalAttribute in additionalAttributes)
            {
                var key = additionalAttribute.Key;
                // Each additional attribute is put into PanelData under its own key, with the same
                // value passed for both the add and the update case.
                panelConfigAttributes.PanelData.AddOrUpdate(key, additionalAttribute.Value, additionalAttribute.Value);
            }

            // Two entries are stored under fixed keys: the merged, converted configuration string
            // here, and the unprocessed raw string in the next call.
            UpdatePanelAdditionalAttribute(ctx,
               panelInformationRecords,
               panelDb,
               dbTimeUtc,
               PanelInformationRecordPanelConfigurationAttributeCollection.PanelAdditionalAttributesKeyName,
               panelConfigAttributes.ToDbString());

            UpdatePanelAdditionalAttribute(ctx,
               panelInformationRecords,
               panelDb,
               dbTimeUtc,
               PanelInformationRecordPanelConfigurationAttributeCollection.PanelAdditionalAttributesKeyNameRaw,
               panelInformationRecords.PanelAttributes.AdditionalAttributeCollection.ToDbStringRaw()
            );
        }

        /// <summary>
        /// Performs the same find-or-create by exact key as the loop above, but writes the value as
        /// given and refreshes UpdatedUtc on every call.
        /// </summary>
        private static void UpdatePanelAdditionalAttribute(HC_DBEntities ctx, IPanelInformationRecords panelInformationRecords, CpTbl panelDb, DateTime dbTimeUtc, string attributeKey, string attributeValue)
        {
            var panelAttrDb = panelDb.PanelAttributes.FirstOrDefault(o => o.AttributeKey.Equals(attributeKey));
            if (panelAttrDb == null)
            {
                panelAttrDb = new PanelAttributes()
                {
                    Id = Guid.NewGuid(),
                    AttributeKey = attributeKey
                };
                panelDb.PanelAttributes.Add(panelAttrDb);
                ctx.PanelAttributes.Add(panelAttrDb);
            }
            panelAttrDb.UpdatedUtc = dbTimeUtc;

            panelAttrDb.AttributeValue = attributeValue;
        }

    }

}
