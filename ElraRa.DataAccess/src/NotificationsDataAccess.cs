/*
 * Stores and reads mobile-device push registrations, and builds the data and localized text used
 * to send notifications. Device rows in MobileApplications are keyed by application type plus
 * device identifier. SetPushToken creates or updates those rows, RemoveTokens clears tokens, and
 * SetTokensDelay records per-token scheduling in MobileApplicationsPushInfo. Each writing method
 * opens its own HC_DBEntities context and saves once at the end, so its changes are written
 * together. Recipient lists and last-location messages come from stored procedures or activity
 * tables, and their labels are resolved through GetString for the given culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Resources;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// The public methods are independent and need no call order; the only state is the two
    /// injected data-access objects.
    /// </summary>
    public class NotificationsDataAccess : BaseDataAccess, INotificationsDataAccess
    {
        #region Private Properties

        private readonly IVendorsDal _vendorsDal;

        private readonly IADLUserDataAccess _userDataAccess;
        #endregion

        #region Constructors

        public NotificationsDataAccess(IVendorsDal vendorsDal, IADLUserDataAccess userDataAccess)
        {
            _vendorsDal = vendorsDal;
            _userDataAccess = userDataAccess;
        }
        #endregion

        #region INotificationsDataAccess Methods

        /// <summary>
        /// Sets the push token for a specific user's device
        /// </summary>
        public void SetPushToken(int userId, PushNotificationDataDto pushNotificationData, ContextMetaDataDto deviceMetaData)
        {
            using (var context = new ADLDbModel.HC_DBEntities())
            {
                var nowUtc = DateTimeService.Get(DateTimeProviderTypeEnum.NowUTC).Value;

                // A device is found by application type and device identifier, not by user, so a
                // device that registers again under another user reuses its row and gets the new
                // UserId.
                var device = context.MobileApplications.FirstOrDefault(o =>
                    o.ApplicationType == pushNotificationData.ApplicationType &&
                    o.DeviceIdentifier == pushNotificationData.DeviceIdentifier);

                // This is computed before the token is overwritten. It is true only for an
                // existing device whose stored token differs, so a first registration or a resend
                // of the same token skips the push-info step.
                var isPushTokenUpdating = device != null && device.PushToken != pushNotificationData.PushToken;

                device = device ?? new ADLDbModel.MobileApplications
                {
                    ApplicationType = pushNotificationData.ApplicationType,
                    DeviceIdentifier = pushNotificationData.DeviceIdentifier,
                    CreatedUtc = nowUtc
                };

                device.UserId = userId;
                device.PushType = pushNotificationData.PushType.ToString();
                device.PushToken = pushNotificationData.PushToken;
                device.NotificationVersion = pushNotificationData.NotificationTypeVersion;
                device.UserAgent = deviceMetaData.UserAgent;
                device.ApplicationVersion = deviceMetaData.ApplicationVersion;
                device.DevicePlatform = deviceMetaData.DevicePlatform;
                device.DeviceModel = deviceMetaData.DeviceModel;
                device.DeviceVersion = deviceMetaData.DeviceVersion;
                device.UpdatedUtc = nowUtc;

                if (isPushTokenUpdating)
                {
                    UpdatePushTokenInfoOnPushTokenUpdating(context, device);
                }

                // AddOrUpdate adds the new device or keeps the found one, and SaveChanges then
                // writes it together with any changes the push-info step made in the same context.
                context.MobileApplications.AddOrUpdate(device);

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes the push token for a specific user's device
        /// </summary>
        public void RemoveTokens(List<string> tokensToRemove)
        {
            // An empty list returns without opening a database context.
            if (!tokensToRemove.Any())
            {
                return;
            }

            using (var context = new ADLDbModel.HC_DBEntities())
            {
                // The token filter runs in the query, so every device that holds a listed token is
                // cleared and has its push info updated before the single save.
                foreach (var device in context.MobileApplications.Where(o => tokensToRemove.Contains(o.PushToken)))
                {
                    device.PushToken = null;
                    UpdatePushTokenInfoOnPushTokenUpdating(context, device);
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Sets the calculated delay for push tokens
        /// </summary>
        public void SetTokensDelay(Dictionary<string, int> tokensDelay)
        {
            if (!tokensDelay.Any())
            {
                return;
            }

            var nowUtc = DateTimeService.Get(DateTimeProviderTypeEnum.NowUTC).Value;

            using (var context = new ADLDbModel.HC_DBEntities())
            {
                // Only devices whose token is one of the keys are loaded, so each device's delay
                // is read by its own token; several devices sharing one token all get that token's
                // delay.
                var updatingDevices = context.MobileApplications.Where(o => tokensDelay.Keys.Contains(o.PushToken));
                foreach (var device in updatingDevices)
                {
                    // Only a device's first push-info row is updated; a device without one gets a
                    // new row with a fresh Guid, linked to that device.
                    var pushInfo = device.MobileApplicationsPushInfo.FirstOrDefault();
                    pushInfo = pushInfo ?? new ADLDbModel.MobileApplicationsPushInfo()
                    {
                        Id = Guid.NewGuid(),
                        MobileApplication = device,
                    };

                    // Example: for { "abc": 15 }, a device with token abc gets
                    // DelayToNextRunMinutes 15, and its LastRunUtc and UpdatedUtc are set to the
                    // time read once before the loop.
                    pushInfo.DelayToNextRunMinutes = tokensDelay[device.PushToken];
                    pushInfo.LastRunUtc = nowUtc;
                    pushInfo.UpdatedUtc = nowUtc;

                    context.MobileApplicationsPushInfo.AddOrUpdate(pushInfo);
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Gets the notification destinations grouped by language key.
        /// </summary>
        public Dictionary<string, List<string>> GetDestinationAndLanguagesForNotification(
            int panelId,
            MessageTypesEnum messageType,
            int alertPreferencesType)
        {
            // Rows with a blank language key or a blank destination are dropped before grouping,
            // so neither an empty key nor an empty address reaches the map.
            var messageNotificationData = StoredProcedureHelper
                .GetCommunicationListByType(panelId, messageType, alertPreferencesType)
                .Where(o => !string.IsNullOrWhiteSpace(o.LanguageKey) && !string.IsNullOrWhiteSpace(o.Destination))
                .ToList();

            // Destinations are grouped by language key in the order the procedure returns them,
            // and duplicates are kept. Example: rows (en, a), (fr, b), (en, c) give en: [a, c] and
            // fr: [b]; no rows give an empty dictionary.
            var map = new Dictionary<string, List<string>>();
            foreach (var item in messageNotificationData)
            {
                if (!map.ContainsKey(item.LanguageKey))
                {
                    map.Add(item.LanguageKey, new List<string>());
                }

                map[item.LanguageKey].Add(item.Destination);
            }

            return map;
        }

        /// <summary>
        /// Fills the DTO from three separate reads for the account: the vendor; the first listed
        /// Resident-role user that is an IResidentAdlUser, or null if there is none; and the
        /// language list.
        /// </summary>
        public UserNotificationDbDataDto GetUserNotificationDbDataDto(string account)
        {
            var data = new UserNotificationDbDataDto();

            data.Vendor = _vendorsDal.GetVendor(account);
            data.Resident = _userDataAccess.GetUsersForAccount(account, 0, new[] { AdlUserRolesEnum.Resident }, null).OfType<IResidentAdlUser>().FirstOrDefault();
            data.Languages = _userDataAccess.GetLanguages();

            return data;
        }

        /// <summary>
        /// Gets the last location message for Family Application
        /// </summary>
        /// <param name="panelId">The panel id.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>string</returns>
        public string GetLastLocationFamily(int panelId, CultureInfo cultureInfo)
        {
            var lastActivityInfo = StoredProcedureHelper.UspExpressGetLastLocation(panelId);

            // A missing result, or one without an activity time, gives an empty string rather than
            // a partial message.
            if (lastActivityInfo == null)
            {
                return string.Empty;
            }

            if (!lastActivityInfo.ActivityDateTime.HasValue)
            {
                return string.Empty;
            }

            // The activity type id is cast to ActivityType, and that enum name is the resource
            // key. The text joins that label, the localized label_at word and the activity time in
            // the culture's general date and time format, separated by single spaces.
            var message = GetString(((ActivityType)lastActivityInfo.ActivityTypeId.Value).ToString(), cultureInfo) + " " + GetString("label_at", cultureInfo) + " " + lastActivityInfo.ActivityDateTime.Value.ToString(cultureInfo);

            return message;
        }

        /// <summary>
        /// Gets the last location message for PRO Service
        /// </summary>
        public string GetLastLocationPro(int panelId, CultureInfo cultureInfo)
        {
            using (var context = new ADLDbModel.HC_DBEntities())
            {
                // Reads the panel's highest activity id; a panel with no activity reads 0.
                var maxId = context.ActvtTbl.Where(o => o.CpId == panelId).Max(o => (int?)o.ActvtId) ?? 0;
                // With no activity for the panel the id becomes 1, but the query below still
                // filters on this panel, so it finds no row and the message stays empty.
                if (maxId == 0)
                {
                    maxId = 1;
                }
                // Takes the panel's activity with that id and its device; no match gives an empty
                // message.
                var info = context.ActvtDevTbl.Join(
                    context.ActvtTbl,
                    adt => adt.ActivityDevId,
                    at => at.ActvtDevId,
                    (adt, at) => new { adt, at })
                    .Where(h => h.at.CpId == panelId && h.at.ActvtId == maxId)
                    .Select(adt => new { DateTime = adt.at.DateTime, ActivityDevType = adt.adt.ActivityDevType })
                    .FirstOrDefault();

                var message = string.Empty;
                if (info != null)
                {
                    // Unlike the Family message, the device type string is used directly as the
                    // resource key, and only the time is shown, in the culture's short time
                    // pattern "t".
                    message = GetString(info.ActivityDevType, cultureInfo) + " " + GetString("label_at", cultureInfo) + " " + info.DateTime.Value.ToString("t", cultureInfo);
                }

                return message;
            }
        }
        #endregion

        /// <summary>
        /// Resolves the key to localized text for the mobile phone resource entity type in the
        /// given culture.
        /// </summary>
        private string GetString(string key, CultureInfo ci) => ADLResources.ResourceHelper.Instance.GetResource(ci, ResourceLocalizedEntityTypesEnum.EntityTypeMobilePhone, key, false, null, null, null);
    }
}
