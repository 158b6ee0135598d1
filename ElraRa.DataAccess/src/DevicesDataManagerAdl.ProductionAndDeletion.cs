/*
 * Copies panel production data onto a panel's CpTbl row, maps a device's mobile pairing into a
 * pairing object, and deletes a device together with its dependent rows. The public update looks
 * the panel up by account, fills the row through the field-level overload and saves. The overload
 * taking a production record fills an already loaded row and leaves saving to its caller. Deletion
 * loads the device and the panel in one context, stages every removal plus a history entry, saves
 * once, and only then sends the post-delete notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Utilities.PhoneNumber;
using ElraRa.Infrastructure.Constants;
using LinqKit;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.JsonEntities;
using SupportIndicators = ElraRa.Infrastructure.Enums.AdlEventModel.SupportIndicators;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        #region DbEntities
        /// <summary>
        /// Update Cp table based on the panel serial production info
        /// </summary>
        /// <param name="panelAccount"></param>
        /// <param name="serialNumber"></param>
        /// <param name="pcbRevision"></param>
        /// <param name="bomRevision"></param>
        /// <param name="supportIndicators"></param>
        /// <param name="radioFrequency"></param>
        /// <param name="productionLine"></param>
        /// <param name="productionWeek"></param>
        /// <param name="productionYear"></param>
        public void UpdateProductionInformation(string panelAccount, string serialNumber, int pcbRevision, string bomRevision, SupportIndicators supportIndicators, int radioFrequency, int productionLine, int productionWeek, int productionYear)
        {
            using (var ctx = new HC_DBEntities())
            {
                // If no panel has this account, nothing is changed and no error is raised;
                // SaveChanges runs only after the row has been filled.
                var panel = ctx.CpTbl.FirstOrDefault(o => o.Account == panelAccount);

                if (panel != null)
                {
                    UpdateProductionInformation(panel, serialNumber, pcbRevision, bomRevision, supportIndicators, radioFrequency, productionLine, productionWeek, productionYear);
                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Only assigns fields on the tracked entity and never saves, so the caller owns the
        /// context and its SaveChanges.
        /// </summary>
        private void UpdateProductionInformation(CpTbl panel, string serialNumber, int pcbRevision, string bomRevision, SupportIndicators supportIndicators, int radioFrequency, int productionLine, int productionWeek, int productionYear)
        {
            panel.SerialNumber = serialNumber;
            panel.PcbRevision = pcbRevision;
            panel.BomRevision = bomRevision;
            // Each flag is true only when all bits of that indicator are set in supportIndicators;
            // for example, a value holding just ImprovedAudio gives true here and false on the
            // next two lines.
            panel.ImprovedAudioCodec = (supportIndicators & SupportIndicators.ImprovedAudio) == SupportIndicators.ImprovedAudio;
            panel.SupportsNewBQPowerSupply = (supportIndicators & SupportIndicators.NewBqPowerSupply) == SupportIndicators.NewBqPowerSupply;
            panel.SupportsNewRFPowerAmplifier = (supportIndicators & SupportIndicators.NewRfPowerAmplifier) == SupportIndicators.NewRfPowerAmplifier;
            panel.RadioFrequency = radioFrequency;
            panel.ProductionLine = productionLine;
            panel.ProductionWeek = productionWeek;
            panel.ProductionYear = productionYear;
        }

        private void UpdateProductionInformation(CpTbl panel, IPanelInformationRecordPanelProductionInformation panelProductionInformation)
        {
            // A null record leaves the panel untouched. Otherwise Bom is stored as its string form
            // and RadioFrequency as an int, and the two hardware version fields, which the
            // field-level overload does not set, are written afterwards.
            if (panelProductionInformation != null)
            {
                UpdateProductionInformation(panel, panelProductionInformation.SerialNumber, panelProductionInformation.Pcb, panelProductionInformation.Bom.ToString(), panelProductionInformation.SupportIndication, (int)panelProductionInformation.RadioFrequency, panelProductionInformation.ProductionLine, panelProductionInformation.ProductionWeek, panelProductionInformation.ProductionYear);
                panel.HardwareA2DVersion = panelProductionInformation.HardwareA2DVersion;
                panel.HardwareDigitalRevision = panelProductionInformation.HardwareDigitalRevision;
            }
        }

        private IDeviceMobilePairing GetDeviceMobilePairingFromDb(DbDeviceWithMobileParing dbDeviceWithMobileParing)
        {
            // The concrete result type is whatever the IoC container has registered; fields are
            // then filled from the pairing, its installation row, its mobile application and the
            // device.
            var result = IocManager.Instance.Resolve<IDeviceMobilePairing>();
            result.Id = dbDeviceWithMobileParing.Pairing.Id;
            result.InstalltionDeviceId = dbDeviceWithMobileParing.Pairing.DeviceId;
            result.MobileApplicationId = dbDeviceWithMobileParing.Pairing.MobileApplicationId;
            result.DeviceSerialNumber = dbDeviceWithMobileParing.Device.Serial;
            result.DeviceLabel = dbDeviceWithMobileParing.Pairing.InstallationTbl.sLabel;
            result.DeviceIdentifier = dbDeviceWithMobileParing.Pairing.MobileApplication.DeviceIdentifier;
            result.ClientApplicationType = dbDeviceWithMobileParing.Pairing.MobileApplication.ApplicationType;
            result.ClientDeviceIdentifier = dbDeviceWithMobileParing.Pairing.MobileApplication.DeviceIdentifier;
            // The device must carry a panel id here, because Value on an empty nullable throws.
            result.PanelId = dbDeviceWithMobileParing.Device.iCpId.Value;
            result.MobilePhoneNumber = PhoneValidation.CreateMobilePhoneNumberDtoFromString(dbDeviceWithMobileParing.Pairing.MobileApplication.PhoneNumber);

            return result;
        }

        /// <summary>
        /// Deletes device and its mobile pairings
        /// </summary>
        /// <param name="account"></param>
        /// <param name="device"></param>
        public void UnpairAndDeleteDevice(string account, IDeviceAdl device)
        {
            using (var ctx = new HC_DBEntities())
            {
                // The time is read once, so every history entry written for this deletion shares
                // the same timestamp.
                var dbTimeUtc = _dateTimeProvider.Get(DateTimeProviderTypeEnum.Utc).Value;
                var devicesToDelete = ctx.InstallationTbl.FirstOrDefault(o => o.RowId == device.DeviceIdentifier);

                // Both lookups throw before anything is staged for removal: a missing device gives
                // NotFound, and a missing panel gives InternalError.
                if (devicesToDelete == null)
                    throw new BaseServerException() { Response = ResponseCode.NotFound };

                var panel = ctx.CpTbl.FirstOrDefault(o => o.Account == account);

                if (panel == null)
                    throw new BaseServerException() { Response = ResponseCode.InternalError };

                // The single device is wrapped in a list because DeleteDevices works on batches;
                // its removals are only staged on ctx and are committed by the one save below.
                DeleteDevices(ctx, new List<InstallationTbl>() { devicesToDelete }, panel.CpId, dbTimeUtc);
                ctx.SaveChanges();
                // The notification runs after SaveChanges, so it is sent only once the deletion
                // has been committed. The id is still readable from the removed entity kept in
                // memory.
                PostDeleteDevicesNotify(new List<int>() { devicesToDelete.iInstallationId });
            }
        }

        /// <summary>
        /// Deletes devices and device association and writes the deleted device to device history
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="devicesToDelete"></param>
        /// <param name="cpId"></param>
        /// <param name="dbTimeUtc"></param>
        private void DeleteDevices(HC_DBEntities ctx, List<InstallationTbl> devicesToDelete, int cpId, DateTime dbTimeUtc)
        {
            //Remove attributes associated with the device.
            ctx.DeviceAttributes.RemoveRange(devicesToDelete.SelectMany(o => o.DeviceAttributes));
            // Each removal step reads a navigation collection of the devices, so the rows come
            // from the same context and are deleted along with the devices.
            ctx.ResidentEpaComplianceRecords.RemoveRange(devicesToDelete.SelectMany(o => o.ResidentEpaComplianceRecords));

            //Remove associations between the device and its children.
            ctx.DeviceAssociation.RemoveRange(devicesToDelete.SelectMany(o => o.DeviceAssociationAssociatedDevice));

            //Remove associations between a parent device and the devices to be deleted
            var childAssociationsToRemove = devicesToDelete.Select(o => o.iInstallationId);
            // The earlier association step uses the devices' own collection, while this one
            // queries association rows whose AssociatedDeviceId is one of the deleted ids. The
            // Contains over the id sequence becomes a filter in the database query.
            ctx.DeviceAssociation.RemoveRange(ctx.DeviceAssociation.Where(o => childAssociationsToRemove.Contains(o.AssociatedDeviceId)));

            //Delete mobile association with device
            RemoveAndNotifyDevicePairing(ctx, devicesToDelete.SelectMany(o => o.MobileApplicationDevices).ToList());

            // Notification-state rows are staged for removal like the other dependents; nothing
            // reaches the database until the caller saves.
            ctx.PanelDeviceNotificationState.RemoveRange(devicesToDelete.SelectMany(o => o.PanelDeviceNotificationState));

            ctx.InstallationTbl.RemoveRange(devicesToDelete);

            // History is added in the same context after the removals are staged, using the
            // caller's panel id and shared time, so it is saved together with the deletion.
            AddDevicesToDeleteToDeviceHistory(ctx, cpId, devicesToDelete, dbTimeUtc);
        }
        #endregion
    }
}
