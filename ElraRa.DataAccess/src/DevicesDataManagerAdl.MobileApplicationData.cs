/*
 * Registers a mobile application, pairs it with one installation device, records panel-file and
 * deleted-device history rows, and finds a device by panel, family and number.
 * SaveMobileApplicationData drives the main path. It checks phone-number reuse in a separate
 * context, then creates or updates the MobileApplications row. Next it removes old pairings and
 * adds the new MobileApplicationDevices row. It saves once and sends notifications only after that
 * save. The two history helpers and RemoveAndNotifyDevicePairing only stage changes on a context
 * the caller passes in, so nothing from them is stored until that caller runs SaveChanges.
 */
using PostSharp.Patterns.Diagnostics;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Constants;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Logging;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        #region Insert

        /// <summary>
        /// Stages one PanelFileHistory row without saving it. Data is stored as an empty string and
        /// Id is a new Guid on each call, so calling twice for the same file adds two rows.
        /// </summary>
        private void AddToPanelFileHistory(HC_DBEntities ctx, IPanelInformationRecords panelInformationRecords, DateTime dbTimeUtc)
        {
            ctx.PanelFileHistory.Add(new PanelFileHistory
            {
                Account = panelInformationRecords.Account,
                PanelId = panelInformationRecords.PanelId,
                CreateDateUtc = dbTimeUtc,
                FileId = panelInformationRecords.FileId,
                Id = Guid.NewGuid(),
                FileName = panelInformationRecords.FileName,
                Data = string.Empty,
                BatchId = panelInformationRecords.BatchId
            });
        }

        /// <summary>
        /// Stages one DeviceHistory row per device, copying its columns and setting DeletedUtc to
        /// dbTimeUtc. An empty list adds nothing, and the rows are stored only when the caller
        /// saves ctx.
        /// </summary>
        private void AddDevicesToDeleteToDeviceHistory(HC_DBEntities ctx, int panelId,
            List<InstallationTbl> devicesToDelete, DateTime dbTimeUtc)
        {
            foreach (var device in devicesToDelete)
            {
                ctx.DeviceHistory.Add(new DeviceHistory
                {
                    PanelId = panelId,
                    DeletedUtc = dbTimeUtc,
                    iInstallationId = device.iInstallationId,
                    iActivityDevId = device.iActivityDevId,
                    iDevRoomId = device.iDevRoomId,
                    sLabel = device.sLabel,
                    bIsIpd = device.bIsIpd,
                    iErrorHndlerId = device.iErrorHndlerId,
                    iDeviceFamily = device.iDeviceFamily,
                    iDevRelated = device.iDevRelated,
                    iAssociatedDevGroup = device.iAssociatedDevGroup,
                    Serial = device.Serial,
                    CreatedUtc = device.CreatedUtc,
                    UpdatedUtc = device.UpdatedUtc
                }
                 );
            }
        }

        public void SaveMobileApplicationData(IMobileApplicationPushData mobileApplicationData,
            int installationDeviceId, IDeviceMobilePairing deviceToBeUnPaired, MobilePhoneNumberDto mobilePhoneNumber)
        {
            bool deletedDevicePairing = false, deletedMobilePairing = false;
            // This one timestamp fills CreatedUtc and UpdatedUtc on both the application row and
            // the pairing row, so they match exactly. The null-forgiving Value throws if the
            // service returns no value.
            var currentTimeUtc = DateTimeService.Get(DateTimeProviderTypeEnum.CurrentDateTime)!.Value;
            using (var ctx = new HC_DBEntities())
            {
                // Uses its own context and only logs when the E.164 number belongs to a different
                // user. It does not throw, so the save goes on with the duplicate number.
                CheckMobilePhoneNumberAlreadyInUseByAnotherUser(mobilePhoneNumber, mobileApplicationData.UserId);

                var mobileApplications = ctx.MobileApplications.FirstOrDefault(o => o.Id == mobileApplicationData.Id);

                if (mobileApplications == null)
                {
                    // Entity returns the tracked new row, so the pairing below can reference it
                    // before the database assigns its key.
                    mobileApplications = ctx.MobileApplications.Add(new MobileApplications
                    {
                        UserId = mobileApplicationData.UserId,
                        ApplicationType = mobileApplicationData.ApplicationType,
                        DeviceIdentifier = mobileApplicationData.DeviceIdentifier,
                        UserAgent = mobileApplicationData.UserAgent,
                        ApplicationVersion = mobileApplicationData.ApplicationVersion,
                        DevicePlatform = mobileApplicationData.DevicePlatform,
                        DeviceVersion = mobileApplicationData.DeviceVersion,
                        PushType = mobileApplicationData.PushType.ToString(),
                        PushToken = mobileApplicationData.PushToken,
                        NotificationVersion = mobileApplicationData.NotificationVersion,
                        CreatedUtc = currentTimeUtc,
                        UpdatedUtc = currentTimeUtc,
                        PhoneNumber = mobilePhoneNumber?.E164FormatNumber
                    }).Entity;
                }
                else
                {
                    mobileApplications.UserId = mobileApplicationData.UserId;
                    mobileApplications.UpdatedUtc = currentTimeUtc;
                    // Only a non-blank PhoneNumber replaces the stored one; a null DTO or a blank
                    // number keeps the previous value.
                    if ((mobilePhoneNumber != null) && (!string.IsNullOrWhiteSpace(mobilePhoneNumber.PhoneNumber)))
                    {
                        mobileApplications.PhoneNumber = mobilePhoneNumber.PhoneNumber;
                    }

                    // Only an existing application can drop its current pairing here. The flag
                    // holds the unpair notification back until SaveChanges has succeeded.
                    if (mobileApplicationData.MobilePairing != null)
                    {
                        RemoveDevicePairing(ctx, mobileApplicationData.MobilePairing.Id);
                        deletedMobilePairing = true;
                    }
                }

                // Removes the pairing named by deviceToBeUnPaired, whether the application was
                // just created or already existed.
                if (deviceToBeUnPaired != null)
                {
                    RemoveDevicePairing(ctx, deviceToBeUnPaired.Id);
                    deletedDevicePairing = true;
                }

                ctx.MobileApplicationDevices.Add(new MobileApplicationDevices
                {
                    MobileApplication = mobileApplications,
                    DeviceId = installationDeviceId,
                    CreatedUtc = currentTimeUtc,
                    UpdatedUtc = currentTimeUtc
                });

                // A single SaveChanges commits the insert or update, the removals and the new
                // pairing together. The notifications below run only if this call does not throw.
                ctx.SaveChanges();

                if (deletedMobilePairing)
                    NotifyOnDeviceUnPaired(mobileApplicationData.MobilePairing.PanelId,
                        mobileApplicationData.MobilePairing.DeviceLabel);

                // The label sent here is mobileApplicationData.DeviceLabel, the same label used
                // for the pairing notification, not a label read from deviceToBeUnPaired.
                if (deletedDevicePairing)
                    NotifyOnDeviceUnPaired(deviceToBeUnPaired.PanelId, mobileApplicationData.DeviceLabel);

                NotifyOnDevicePaired(mobileApplicationData.PanelId, mobileApplicationData.DeviceLabel);
            }
        }

        private void
            CheckMobilePhoneNumberAlreadyInUseByAnotherUser(MobilePhoneNumberDto mobilePhoneNumber, int userId)
        {
            // The check runs only when either PhoneNumber or CountryCode is set, and it compares
            // stored numbers against the E.164 form. A match for the same userId is allowed.
            if (mobilePhoneNumber != null && (mobilePhoneNumber.PhoneNumber != null ||
                mobilePhoneNumber.CountryCode != null))
            {
                using (var ctx = new HC_DBEntities())
                {
                    var existingMobileApplication = ctx.MobileApplications.Any(o =>
                        o.PhoneNumber == mobilePhoneNumber.E164FormatNumber && o.UserId != userId);
                    if (existingMobileApplication)
                    {
                        _logger.ErrorWithoutException("SaveMobileApplicationData",
                            $"Duplicate phone number : {mobilePhoneNumber.CountryCode}{mobilePhoneNumber.PhoneNumber}. Mobile phone number already in use by another user");
                    }
                }
            }
        }
        
        private void RemoveDevicePairing(HC_DBEntities ctx, int mobileApplicationDeviceId)
        {
            // First throws InvalidOperationException when no row has this Id, which ends
            // SaveMobileApplicationData before anything is saved.
            ctx.MobileApplicationDevices.Remove(
                ctx.MobileApplicationDevices.First(o => o.Id == mobileApplicationDeviceId));
        }

        private void RemoveAndNotifyDevicePairing(HC_DBEntities ctx,
            List<MobileApplicationDevices> mobileApplicationDevices)
        {
            foreach (var mobileApplicationDevice in mobileApplicationDevices)
            {
                // Reads the panel id and label through the InstallationTbl navigation before the
                // row is removed. The null-forgiving Value throws if iCpId is null.
                var panelId = mobileApplicationDevice.InstallationTbl.iCpId!.Value;
                var deviceLabel = mobileApplicationDevice.InstallationTbl.sLabel;

                ctx.MobileApplicationDevices.Remove(mobileApplicationDevice);
                // Each notification goes out right after its removal is staged, before the caller
                // has saved ctx.
                NotifyOnDeviceUnPaired(panelId, deviceLabel);
            }
        }

        #endregion

        #region Get

        #region Device

        public IDeviceAdl GetDeviceByPanelDeviceNumberFamily(int panelId, int deviceFamily, int deviceNumber)
        {
            using (var ctx = new HC_DBEntities())
            {
                // iDevRoomId is matched against deviceNumber. With no OrderBy, the row returned is
                // not defined when several rows match.
                var existingDevice = ctx.InstallationTbl.FirstOrDefault(o =>
                    o.iCpId == panelId && o.iDeviceFamily == deviceFamily && o.iDevRoomId == deviceNumber);

                // Returns null when nothing matches; otherwise returns whatever LoadDeviceDetails
                // builds from the row.
                return existingDevice != null ? LoadDeviceDetails(existingDevice) : null;
            }
        }

        #endregion

        #endregion
    }
}
