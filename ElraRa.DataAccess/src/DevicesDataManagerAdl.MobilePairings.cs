/*
 * Reads and writes mobile-application and device-status data, opening a new HC_DBEntities context
 * in each method and disposing it before the method returns. Phone numbers are looked up by mobile
 * device identifier, by user id or by panel account, with the list results converted to national
 * format. Pairing lookups by account first resolve the account to a panel id and then reuse
 * GetMobilePairings. Status saving turns each device entry in a panel report into one
 * DevicesStatusInformation row and commits the whole batch together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
    public partial class DevicesDataManagerAdl : BaseDataAccess, IDevicesDataManagerAdl
    {
        [Log]
        public string GetMobileApplicationPhoneNumberByMobileId(string mobileDeviceId)
        {
            using var context = new HC_DBEntities();
            var mobileApplication = context.MobileApplications
                .FirstOrDefault(o => o.DeviceIdentifier == mobileDeviceId);

            // An unknown identifier gives an empty string, not null; if several applications share
            // the identifier, FirstOrDefault returns whichever the query yields first.
            return mobileApplication == null ? string.Empty : mobileApplication.PhoneNumber;
        }

        [Log]
        public List<IDeviceMobilePairing> GetMobilePairingsForAccount(string account)
        {
            // Resolves the account to a panel id so that both pairing methods share one query path
            // and return the same result shape.
            int panelId = GetPanelId(account);
            return GetMobilePairings(panelId);
        }

        [Log]
        public List<string> GetMobilePhoneNumbersInLocalFormat(int userId)
        {
            using (var context = new HC_DBEntities())
            {
                // The query starts from MobileApplicationDevices, so an application linked to
                // three devices yields its number three times, and an application with no linked
                // device is left out.
                var mobileApplications = context.MobileApplicationDevices.Where(o => o.MobileApplication.UserId == userId).Select(o => o.MobileApplication);
                // Any and the foreach each run a query. When nothing matches, the method returns
                // null rather than an empty list, so callers must check for null.
                if (mobileApplications.Any())
                {
                    List<string> phoneNumbers = new List<string>();
                    foreach (var mobileApplication in mobileApplications)
                    {
                        phoneNumbers.Add(Infrastructure.Utilities.PhoneNumber.PhoneValidation.GetPhoneNumberInNationalFormat(mobileApplication.PhoneNumber));
                    }
                    return phoneNumbers;
                }
            }

            return null;
        }

        [Log]
        public List<string> GetMobilePhoneNumbersInLocalFormat(string accountNumber)
        {
            using (var context = new HC_DBEntities())
            {
                // Unlike the userId overload, this queries MobileApplications directly, so each
                // matching application appears once no matter how many devices it has.
                var mobileApplications = context.MobileApplications.Where(o => o.CmsUserTbl.CpUsrTbl.Any(p => p.CpTbl.Account == accountNumber));
                if (mobileApplications.Any())
                {
                    List<string> phoneNumbers = new List<string>();
                    foreach (var mobileApplication in mobileApplications)
                    {
                        phoneNumbers.Add(Infrastructure.Utilities.PhoneNumber.PhoneValidation.GetPhoneNumberInNationalFormat(mobileApplication.PhoneNumber));
                    }
                    return phoneNumbers;
                }
            }

            return null;
        }

        [Log]
        public void SaveDevicesStatusInformation(IEHCP_DEVICES_STATUS_INFO_IT3 statusList, string originalMessage, DateTime panelUtcTime, string panelAccount)
        {
            // One timestamp is taken for the whole batch, so every row gets the same CreatedUtc.
            // EventUTCTime instead holds the panel's own time.
            DateTime currentDate = DateTimeService.Get(DateTimeProviderTypeEnum.CPUTC).Value;
            using (var context = new HC_DBEntities())
            {
                // First throws when no panel has this account, so nothing is saved.
                var cp = context.CpTbl.First(o => o.Account == panelAccount);

                foreach (var deviceStatusInfo in statusList.DeviceStatusList)
                {
                    var installation = context.InstallationTbl.FirstOrDefault(o => o.iCpId == cp.CpId && o.iDevRoomId == deviceStatusInfo.DeviceId);
                    if (installation == null)
                    {
                        // Throwing here leaves the method before SaveChanges, so rows already
                        // added for earlier devices in this report are not saved either.
                        throw new Exception($"Missing account number {panelAccount} = cpid {cp.CpId} in InstallationTbls");
                    }

                    context.DevicesStatusInformation.Add(new DevicesStatusInformation
                    {
                        CurrentDeviceEventData = deviceStatusInfo.CurrentMessageForDevice,
                        FullEventData = originalMessage,
                        BatteryLevel = deviceStatusInfo.BatteryLevel,
                        BatteryLevelWithoutLoad = deviceStatusInfo.BatteryLevelWithoutLoad,
                        CreatedUtc = currentDate,
                        IsBatteryLow = (int)deviceStatusInfo.IsBatteryLow,
                        ExternalPowerStatus = (int)deviceStatusInfo.ExternalPowerStatus,
                        DevRoomId = deviceStatusInfo.DeviceId,
                        DeviceTemperature = deviceStatusInfo.DeviceTemperature,
                        FamilyId = (int)deviceStatusInfo.Family,
                        EventUTCTime = panelUtcTime,
                        CpId = cp.CpId,
                        RFLevel = deviceStatusInfo.RFLevel,
                        InstallationId = installation.iInstallationId,
                        IsTampered = deviceStatusInfo.IsTampered,
                        LogType = (byte)statusList.DeviceStatusList.LogType
                    });
                }


                // A single commit writes all rows for the report together.
                context.SaveChanges();
            }
        }

        [Log]
        public List<IDeviceMobilePairing> GetMobilePairings(int panelId)
        {
            List<IDeviceMobilePairing> resultList = new List<IDeviceMobilePairing>();
            using (var context = new HC_DBEntities())
            {
                // FirstOrDefault keeps at most one mobile device per installation. ToList loads
                // all of the panel's installations before the null filter, so installations
                // without a pairing are dropped in memory, not by the database.
                var queryResult = context.InstallationTbl.Where(installtion => installtion.iCpId == panelId).Select(installtion => new DbDeviceWithMobileParing
                {
                    Device = installtion,
                    Pairing = installtion.MobileApplicationDevices.FirstOrDefault()
                })
                .ToList()
                .Where(o => o.Pairing != null);

                foreach (var item in queryResult)
                {
                    // Each row is converted by GetDeviceMobilePairingFromDb while the context is
                    // still open.
                    IDeviceMobilePairing pairing = GetDeviceMobilePairingFromDb(item);
                    resultList.Add(pairing);
                }
            }

            return resultList;
        }
    }
}
