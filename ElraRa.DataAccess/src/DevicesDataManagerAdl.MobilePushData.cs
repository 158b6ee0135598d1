/*
 * Reads push-notification registrations of mobile applications from a fresh HC_DBEntities context
 * and turns each one into a push data object resolved from the IoC container. One public method
 * selects applications that are paired with installation devices, filtering by application type,
 * push type and an inclusive panel id range. The other selects the applications of a panel
 * account's Hc and Caregiver users and attaches each user and vendor. Both paths end in
 * FillMobileApplicationPushData, which copies the stored columns and adds an optional device
 * pairing and push timing info. Filling runs inside the using block, before the context is
 * disposed.
 */
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.DataAccess.ADLDbModel;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        /// <summary>
        /// Both bounds are inclusive: startPanelId 100 and endPanelId 200 keep panels 100 through
        /// 200. If start is greater than end, no row matches and an empty list comes back. The
        /// enum's name is compared against the stored PushType string.
        /// </summary>
        public List<IMobileApplicationPushData> GetMobileApplicationsPushData(string applicationType, PushTypes pushType, int startPanelId, int endPanelId)
        {
            var results = new List<IMobileApplicationPushData>();
            try
            {
                using (HC_DBEntities hcDBContext = new HC_DBEntities())
                {
                    // The join yields one row per device pairing, not per application. An
                    // application paired with two devices in range therefore appears twice in the
                    // result. ToList runs the query before the loop starts.
                    var output = hcDBContext.MobileApplicationDevices.Join(hcDBContext.CpTbl,
                                                                        mob => mob.InstallationTbl.iCpId,
                                                                        panel => panel.CpId,
                                                                        (mob, panel) => new { mob, panel }).
                                                Where(mob => mob.mob.MobileApplication.ApplicationType == applicationType && mob.mob.MobileApplication.PushType == pushType.ToString() &&
                                                mob.panel.CpId >= startPanelId && mob.panel.CpId <= endPanelId).
                                                Select(x => new { Mobile = x.mob.MobileApplication, Device = x.mob.InstallationTbl, Panel = x.panel }).ToList();

                    foreach (var result in output)
                    {
                        // The label comes from the device in this joined row. The MobilePairing
                        // built during fill uses the application's first paired device instead,
                        // which can be a different one.
                        results.Add(GetMobileApplicationPushData(result.Mobile, result.Panel.CpId, result.Device.sLabel));
                    }
                }
            }
            catch (Exception e)
            {
                // A bare throw rethrows the exception unchanged, with its original stack trace.
                throw;
            }
            return results;
        }

        /// <summary>
        /// Users are fetched for the panel's account, limited to the Hc and Caregiver roles and
        /// with an empty caregiver-type list. Only mobile applications owned by those users are
        /// returned, each with its user and vendor attached.
        /// </summary>
        public List<IMobileApplicationPushDataWithUserData> GetMobileApplicationsPushDataWithUsersForPanel(int panelId)
        {
            var results = new List<IMobileApplicationPushDataWithUserData>();
            try
            {
                var users = _adlUserDataAccess.GetUsersForAccount(String.Empty, panelId, new List<AdlUserRolesEnum> { AdlUserRolesEnum.Hc, AdlUserRolesEnum.Caregiver }, new List<CareGiverType>());
                var allUserIds = users.Select(o => o.UserId);
                using (HC_DBEntities hcDBContext = new HC_DBEntities())
                {
                    // The user id set is applied inside the query. ToList loads every matching
                    // application before any of them is filled.
                    foreach (var mobileApplication in hcDBContext.MobileApplications.Where(o => allUserIds.Contains(o.UserId)).ToList())
                    {
                        var mobileApplicationWithUser = IocManager.Instance.Resolve<IMobileApplicationPushDataWithUserData>();
                        // An empty device label is passed, so DeviceLabel is empty on this path. A
                        // pairing can still be attached if the application has a paired device.
                        FillMobileApplicationPushData(mobileApplicationWithUser, mobileApplication, panelId, string.Empty);


                        // If several users share an id, the first one wins. If none matches, User
                        // is null and Vendor stays unset.
                        var user = users.FirstOrDefault(o => o.UserId == mobileApplication.UserId);
                        mobileApplicationWithUser.User = user;
                        if (user != null)
                        {
                            mobileApplicationWithUser.Vendor = _vendorsDal.GetVendor(user.VendorId, true);
                        }
                        results.Add(mobileApplicationWithUser);
                    }
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return results;
        }

        private IMobileApplicationPushData GetMobileApplicationPushData(MobileApplications mob, int panelId, string deviceLabel)
        {
            try
            {
                // A new instance is resolved on every call, so no result object is shared between
                // rows.
                var mobileApplication = IocManager.Instance.Resolve<IMobileApplicationPushData>();
                FillMobileApplicationPushData(mobileApplication, mob, panelId, deviceLabel);
                return mobileApplication;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        private void FillMobileApplicationPushData(IMobileApplicationPushData mobileApplication, MobileApplications mob, int panelId, string deviceLabel)
        {
            try
            {
                mobileApplication.Id = mob.Id;
                mobileApplication.UserId = mob.UserId;
                mobileApplication.PanelId = panelId;
                mobileApplication.ApplicationType = mob.ApplicationType;
                mobileApplication.DeviceIdentifier = mob.DeviceIdentifier;
                mobileApplication.DeviceLabel = deviceLabel;
                mobileApplication.UserAgent = mob.UserAgent;
                mobileApplication.ApplicationVersion = mob.ApplicationVersion;
                mobileApplication.DevicePlatform = mob.DevicePlatform;
                mobileApplication.DeviceVersion = mob.DeviceVersion;
                // The stored PushType string is converted back to the enum. It is the same value
                // the query above matched against pushType's name.
                mobileApplication.PushType = PushTypesParser.PraseFromString(mob.PushType);
                mobileApplication.PushToken = mob.PushToken;
                mobileApplication.NotificationVersion = mob.NotificationVersion;
                mobileApplication.CreatedUtc = mob.CreatedUtc;
                mobileApplication.UpdatedUtc = mob.UpdatedUtc;

                // Only the first paired device is used, even when several exist. iCpId must have a
                // value, because Value on an empty nullable throws InvalidOperationException.
                if (mob.MobileApplicationDevices.Any())
                {
                    var pairing = IocManager.Instance.Resolve<IDeviceMobilePairing>();
                    var mobileApplicationDevice = mob.MobileApplicationDevices.First();
                    pairing.Id = mobileApplicationDevice.Id;
                    pairing.InstalltionDeviceId = mobileApplicationDevice.DeviceId;
                    pairing.MobileApplicationId = mobileApplicationDevice.MobileApplicationId;
                    pairing.DeviceSerialNumber = mobileApplicationDevice.InstallationTbl.Serial;
                    pairing.DeviceLabel = mobileApplicationDevice.InstallationTbl.sLabel;
                    pairing.DeviceIdentifier = mob.DeviceIdentifier;
                    pairing.ClientApplicationType = mob.ApplicationType;
                    pairing.ClientDeviceIdentifier = mob.DeviceIdentifier;
                    pairing.PanelId = mobileApplicationDevice.InstallationTbl.iCpId.Value;
                    mobileApplication.MobilePairing = pairing;
                }

                // Only the first push info record is read. Without any record, PushTimingInfo is
                // left unset.
                var mobilePushData = mob.MobileApplicationsPushInfo.FirstOrDefault();
                if (mobilePushData != null)
                {
                    var mobilePushDataTimingInfo = IocManager.Instance.Resolve<IMobileApplicationPushDataTimingInfo>();
                    // NowUtc is taken from the database server's clock, so it and LastRunUtc come
                    // from the same time source. Value throws if the provider returns no time.
                    mobilePushDataTimingInfo.NowUtc = DateTimeService.Get(DateTimeProviderTypeEnum.DbServer).Value;
                    mobilePushDataTimingInfo.DelayToNextRunMinutes = mobilePushData.DelayToNextRunMinutes;
                    mobilePushDataTimingInfo.LastRunUtc = mobilePushData.LastRunUtc;
                    mobileApplication.PushTimingInfo = mobilePushDataTimingInfo;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }
    }
}
