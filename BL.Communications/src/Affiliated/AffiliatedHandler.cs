/*
 * Forwards alarm and account operations for affiliated accounts to request dispatchers taken from
 * a cache, chosen by account or by configuration key. Each public method looks up a dispatcher and
 * calls one or two operations on it. Most of them catch any exception, log it with their input and
 * return false, so callers only see a success flag. The phone update reads the account's current
 * comma-separated phone list, drops the old numbers, appends the new one and writes the list back
 * as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Communication.Affiliated;
using Newtonsoft.Json;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace BL.Communications.Affiliated
{
    public class AffiliatedHandler : IAffiliatedHandler
    {
        private static readonly Logger Logger = new Logger(typeof(AffiliatedHandler), ElraRaLogicalUnit.AffiliatedHandler);

        private readonly IAffiliatedRequestDispatcherCache _requestDispatcherCache;
        private readonly IVendorsDal _vendorsDal;

        public AffiliatedHandler(IAffiliatedRequestDispatcherCache requestDispatcherCache,
            IVendorsDal vendorsDal)
        {
            _requestDispatcherCache = requestDispatcherCache;
            _vendorsDal = vendorsDal;
        }

        [FullMethodLoggingAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        public bool SendAffiliatedAlarmApi(string? configurationKey, string? account, string bodyData, bool isHb)
        {
            // Heartbeat alarms pick their dispatcher by configuration key and other alarms by
            // account, but both sends receive the account. This method has no catch, so lookup or
            // send exceptions reach the caller.
            IAffiliatedRequestDispatcherAlarm alarmDispatcher = isHb
                ? _requestDispatcherCache.GetAlarmByConfigurationKey(configurationKey)
                : _requestDispatcherCache.GetAlarmByAccount(account);

            return isHb ? alarmDispatcher.SendAlarmHb(account, bodyData) : alarmDispatcher.SendAlarm(account, bodyData);
        }

        /// <returns>Returns true if the account administration proceeded successfully, else returns false</returns>
        [WithResourcesReuseMethodAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        public bool UpdateMobilePhoneNumber(AffiliatedMobilePhoneNumberHandlerRequestParameters affiliatedHandlerRequestParameters)
        {
            try
            {
                var account = affiliatedHandlerRequestParameters.Account;
                var accountRequestDispatcher = _requestDispatcherCache.GetAccountByAccount(account);
                var accountConfiguration = accountRequestDispatcher.GetAccount(account);

                // A null configuration means the account was not found, and nothing is written. An
                // empty string is treated differently: the account exists with no phones, and the
                // list starts empty.
                if (accountConfiguration == null) return false;

                var devicePhones = new List<string>();
                if (!string.IsNullOrEmpty(accountConfiguration))
                {
                    // Worked example: configuration "111,222,333" with old numbers ["222"] becomes
                    // ["111","333"]. With a new national number "444", the body sent carries
                    // "111,333,444". Entries are split on commas only and are not trimmed, so
                    // matching is by exact string.
                    devicePhones = accountConfiguration.Split(',').ToList();
                    RemoveOldPhoneNumber(affiliatedHandlerRequestParameters.OldMobilePhoneNumbersInLocalFormat, devicePhones);
                }

                // When the new number is null or empty, nothing is added, so the call only removes
                // the old numbers. If MobilePhoneNumber itself is null, the exception is caught
                // below and the method returns false.
                var newMobileNumber = affiliatedHandlerRequestParameters.MobilePhoneNumber.NationalNumber;
                if (!string.IsNullOrEmpty(newMobileNumber))
                {
                    devicePhones.Add(newMobileNumber);
                }

                // The whole list is sent back, replacing the stored phones rather than appending
                // to them.
                var requestBody = CreateDevicePhonesList(devicePhones);

                return accountRequestDispatcher.SetAccount(account, requestBody);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(UpdateMobilePhoneNumber), affiliatedHandlerRequestParameters);
            }

            return false;
        }

        [WithResourcesMethodAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        private string CreateDevicePhonesList(List<string> devicePhones)
        {
            // The phones are joined with commas again, matching the format GetAccount returned,
            // inside a JSON body for SetAccount.
            return JsonConvert.SerializeObject(new SetAccountRequestParameters
            {
                MobilePhone = string.Join(",", devicePhones),
            });
        }

        [WithResourcesMethodAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        private void RemoveOldPhoneNumber(List<string> oldPhones, List<string> devicePhones)
        {
            // Every entry equal to any old number is removed, including repeated entries.
            devicePhones.RemoveAll(oldPhones.Contains);
        }

        /// <returns>Returns true if the account exist, else returns false</returns>
        [FullMethodLoggingAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        public bool IsAccountExist(string account)
        {
            try
            {
                // Existence means the dispatcher returned a non-null configuration. A lookup
                // failure is logged and reported as not existing.
                return _requestDispatcherCache.GetAccountByAccount(account).GetAccount(account) != null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(IsAccountExist), account);

            }

            return false;
        }

        /// <returns>Returns true if the account deactivated and deleted successfully, else returns false</returns>
        [FullMethodLoggingAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        public bool RemoveAccount(string account)
        {
            // The vendor check runs outside the try block, so exceptions from the vendor lookup
            // are not caught here.
            if (!_vendorsDal.GetVendorSettingsByAccountNumber(account).AffiliatedSettings.AffiliatedSupportAccountRemove)
            {
                string errorMessage = $"Vendor of account: {account} does not support removing accounts";
                Logger.ErrorWithoutException(nameof(RemoveAccount), errorMessage, account);
                return false;
            }

            try
            {
                var accountRequestDispatcher = _requestDispatcherCache.GetAccountByAccount(account);
                // Delete runs only after a successful deactivate. If deactivation fails, the
                // method returns false and nothing is deleted.
                if (accountRequestDispatcher.DeactivateAccount(account))
                {
                    return accountRequestDispatcher.DeleteAccount(account);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(RemoveAccount), account);
            }

            return false;
        }

        /// <returns>Returns true if account activated successfully, else returns false</returns>
        [WithResourcesReuseMethodAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        public bool ActivateAccount(string account)
        {
            try
            {
                // The dispatcher is resolved from the account being activated, and its result is
                // returned unchanged.
                return _requestDispatcherCache.GetAccountByAccount(account).ActivateAccount(account);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(ActivateAccount), account);
            }

            return false;
        }

        /// <returns>Returns true if account created successfully, else returns false</returns>
        [WithResourcesReuseMethodAspect(ElraRaLogicalUnit.AffiliatedHandler)]
        public bool AccountCreate(AffiliatedAccountCreateRequestParameters parameters)
        {
            try
            {
                // The dispatcher is chosen by parameters.Account, and the full parameters object
                // is passed through for creation.
                return _requestDispatcherCache.GetAccountByAccount(parameters.Account).AccountCreate(parameters);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(AccountCreate), parameters);
            }

            return false;
        }
    }
}
