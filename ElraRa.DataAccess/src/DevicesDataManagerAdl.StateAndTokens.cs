/*
 * Reads and writes device and mobile-application records, each method opening its own short-lived
 * HC_DBEntities context so no tracked entities carry over between calls. Device labels, battery
 * state and device attributes are written by looking up a row, inserting or changing it, then
 * calling SaveChanges. The mobile-application methods check whether a phone number is registered
 * and store VoIP tokens on a user's newest device-bound app record. They also validate an incoming
 * token for an account's tenant and stamp the call SID when it matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.ExternalParties.Twilio;
using ADLResources;
using Microsoft.EntityFrameworkCore;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        private void SetDeviceLabelForList(Dictionary<string, string> devicesDictionary)
        {
            // The timestamp is read once before the loop, so every label updated in one call gets
            // the same UpdatedUtc.
            var utcTime = _dateTimeProvider.Get(DateTimeProviderTypeEnum.UtcNow).Value;
            using (var context = new HC_DBEntities())
            {
                foreach (var deviceDetails in devicesDictionary)
                {
                    // Each dictionary key is matched against RowId and its value becomes the
                    // label, with one query per entry.
                    var device = context.InstallationTbl.FirstOrDefault(d => d.RowId == deviceDetails.Key);
                    if (device == null)
                    {
                        return;
                    }
                    device.UpdatedUtc = utcTime;
                    device.sLabel = deviceDetails.Value;
                    context.InstallationTbl.AddOrUpdate(device);
                }
                // All label changes are saved together in one SaveChanges after the loop.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Keeps one battery row per device, found by DeviceId plus the state key "Batt", which is
        /// the enum name that ToString yields.
        /// </summary>
        public void SaveDeviceState(IDeviceState deviceState)
        {
            using (var context = new HC_DBEntities())
            {
                var deviceStateDb =
                    context.DeviceStates.FirstOrDefault(
                        o =>
                            o.DeviceId == deviceState.DeviceId &&
                            o.StateKey == DeviceStateKeyEnum.Batt.ToString());
                if (deviceStateDb == null)
                {
                    // A new row takes both CreatedUtc and UpdatedUtc from the incoming state,
                    // while an existing row keeps its CreatedUtc and only moves UpdatedUtc.
                    deviceStateDb = new DeviceStates()
                    {
                        DeviceId = deviceState.DeviceId,
                        StateKey = DeviceStateKeyEnum.Batt.ToString(),
                        Value = deviceState.BatteryStatus.Value.ToString(),
                        CreatedUtc = deviceState.UpdatedUtc,
                        UpdatedUtc = deviceState.UpdatedUtc
                    };
                    context.DeviceStates.Add(deviceStateDb);
                }
                else
                {
                    deviceStateDb.Value = deviceState.BatteryStatus.Value.ToString();
                    deviceStateDb.UpdatedUtc = deviceState.UpdatedUtc;

                }
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Returns true when some app record holds the number in E.164 form. A given userId
        /// excludes that user's own records, so userId 5 whose only match has UserId 5 gets false,
        /// while a null userId counts every record.
        /// </summary>
        public bool IsMobilePhoneRegistered(MobilePhoneNumberDto mobile, int? userId = null)
        {
            using (var context = new HC_DBEntities())
            {
                return context.MobileApplications
                    .Any(x => x.PhoneNumber == mobile.E164FormatNumber &&
                              (userId == null || x.UserId != userId));
            }
        }


        public void SaveTokenDetails(TokenDetails tokenDetails, IBaseAdlUser user)
        {
            using (var context = new HC_DBEntities())
            {
                // Among the user's app records with a non-empty DeviceIdentifier, only the newest
                // by CreatedUtc receives the token, and older records keep theirs.
                var record =
                    context.MobileApplications.Where(
                        mobile => mobile.UserId.Equals(user.UserId) && !string.IsNullOrEmpty(mobile.DeviceIdentifier))
                        .OrderByDescending(mobile => mobile.CreatedUtc).FirstOrDefault();
                if (record != null)
                {
                    record.VoipTokenExpiration = tokenDetails.VoipTokenExpiration;
                    record.VoipToken = tokenDetails.VoipToken;
                }
                // With no matching record nothing is modified, so this save writes nothing.
                context.SaveChanges();
            }
        }

        public string ValidateMobileAndTokenForAccountAndGetPhoneNumber(string account, string token, string callSid)
        {
            // Only the first Tenant user returned for the account is checked, and with none the
            // method returns an empty string.
            var user = _adlUserDataAccess.GetUsersForAccount(account, 0,
                new[] { AdlUserRolesEnum.Tenant, }).FirstOrDefault();
            if (user != null)
            {
                using (var context = new HC_DBEntities())
                {
                    var utcTime = DateTimeService.Get(DateTimeProviderTypeEnum.UtcNow).Value;
                    // The token counts as valid only if it is on one of that user's app records,
                    // its expiration is strictly later than now, and the device link has an
                    // installation.
                    var tokenValid = context.MobileApplicationDevices.FirstOrDefault(c => c.MobileApplication.UserId == user.UserId && c.MobileApplication.VoipToken.Equals(token)
            && c.MobileApplication.VoipTokenExpiration > utcTime && c.InstallationTbl != null);
                    if (tokenValid != null)
                    {
                        // The call SID and update time go onto the first app record holding the
                        // same token, looked up without a user filter.
                        var record = context.MobileApplications.FirstOrDefault(m => m.VoipToken.Equals(token));
                        record.UpdatedUtc = utcTime;
                        record.CallSid = callSid;
                        context.SaveChanges();
                        // The phone number comes from the app record reached through the matched
                        // device link.
                        return tokenValid.MobileApplication.PhoneNumber;
                    }
                }
            }
            return string.Empty;
        }

        public void SaveDeviceAttributeData(int panelId, int deviceFamily, int deviceNumber, PanelInformationRecordAttributeTypeEnum attributeType, string attributeValue)
        {
            using (var context = new HC_DBEntities())
            {
                // The device is identified by panel, device family and iDevRoomId, which is
                // compared with the device number.
                var deviceDb = context.InstallationTbl.FirstOrDefault(o =>
                o.iCpId == panelId && o.iDeviceFamily == deviceFamily && o.iDevRoomId == deviceNumber);
                if (deviceDb == null)
                {
                    // The attribute value is logged in the hardware-version slot, and the method
                    // then returns without writing anything.
                    _logger.Warn(string.Format("IVS event arrived from panel and the device was not found , panelid:{0},devicefamily:{1},devicenumber:{2},hardware version:{3}", panelId, deviceFamily, deviceNumber, attributeValue), true, "SaveDeviceAttributeData");
                    return;
                }
                // Attributes are keyed by installation id plus the enum name, giving one row per
                // key per device. A new row gets a fresh Guid and is linked through the
                // InstallationTbl navigation, not a raw DeviceId.
                var attribute = context.DeviceAttributes.FirstOrDefault(o => o.DeviceId == deviceDb.iInstallationId && o.AttributeKey == attributeType.ToString());
                if (attribute == null)
                {
                    context.DeviceAttributes.Add(new DeviceAttributes()
                    {
                        Id = Guid.NewGuid(),
                        InstallationTbl = deviceDb,
                        AttributeKey = attributeType.ToString(),
                        AttributeValue = attributeValue,
                    });
                }
                else
                {
                    attribute.AttributeValue = attributeValue;
                }
                context.SaveChanges();
            }
        }
    }
}
