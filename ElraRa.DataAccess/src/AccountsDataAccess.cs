/*
 * Reads and writes customer accounts and their related rows through a new HC_DBEntities context
 * opened per call. It covers status changes with history, external-system account states, vendor
 * account-number pools and device registration. Write methods stage their changes and commit them
 * with a single SaveChanges, so each call's edits are stored together. Timestamps come from the
 * database clock via _dateTimeProviderDataAccess rather than the local machine. Registration and
 * pairing commit first, then reload the device and send a paired notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.Entites.Panels;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess
{
    public partial class AccountsDataAccess : BaseDataAccess, IAccountsDataAccess
    {
        /// <summary>
        /// Source of the database's UTC time, used for every timestamp this class writes itself.
        /// </summary>
        readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;
        readonly IDateTimeProvider _dateTimeProvider;

        public AccountsDataAccess(IDateTimeProviderDataAccess dateTimeProviderDataAccess, IDateTimeProvider dateTimeProvider)
        {
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
            _dateTimeProvider = dateTimeProvider;
        }


        /// <summary>
        /// Reads the database time before opening the context, lets the overload stage the changes
        /// on that context, then commits once.
        /// </summary>
        public void UpdateAccount(IAccount account)
        {
            var timeUtc = _dateTimeProviderDataAccess.GetDbUtcTime();

            using var db = new ADLDbModel.HC_DBEntities();
            UpdateAccount(account, timeUtc, db);
            db.SaveChanges();
        }
        /// <summary>
        /// True when the number is found in either Accounts or CpTbl. For strings, Any() needs at
        /// least one character, so CpTbl rows with an empty Account never count.
        /// </summary>
        public bool CheckAccountNumberExists(string accountNumber)
        {
            using var db = new HC_DBEntities();
            bool existsInAccountsTbl = db.Accounts.Any(a => a.AccountNumber.Equals(accountNumber));
            bool existsInCpTbl = db.CpTbl.Any(o => o.Account.Equals(accountNumber) && o.Account.Any());

            return existsInAccountsTbl || existsInCpTbl;

        }
        /// <summary>
        /// Inner join, so accounts with no CpTbl row are left out. An account with several CpTbl
        /// rows appears once per row. An empty vendorIds array yields an empty list.
        /// </summary>
        public List<PanelIdData> GetAccountsForVendors(int[] vendorIds)
        {
            using var db = new HC_DBEntities();
            return
                (from x in db.Accounts
                 join cp in db.CpTbl on x.AccountNumber equals cp.Account
                 where vendorIds.Contains(x.VendorId)
                 select new PanelIdData { PanelId = cp.CpId, Account = x.AccountNumber }).ToList();
        }

        #region status functions
        /// <summary>
        /// The IAccount comes from the IoC container before the query runs. An unknown number
        /// returns null instead of throwing.
        /// </summary>
        public IAccount GetAccount(string accountNumber)
        {
            var accountData = IocManager.Instance.Resolve<IAccount>();
            using var db = new HC_DBEntities();
            var account = db.Accounts.FirstOrDefault(a => a.AccountNumber.Equals(accountNumber));
            if (account == null)
                return null;
            FillAccountData(accountData, account);
            return accountData;
        }


        /// <summary>
        /// Copies row fields into the resolved object. accountData.Status must already be non-null,
        /// since only its Id and DisplayName are set. It is called while the caller's context is
        /// still open, so the AccountStatusType navigation can be read.
        /// </summary>
        private static void FillAccountData(IAccount accountData, Accounts account)
        {
            accountData.Id = account.Id;
            accountData.AccountNumber = account.AccountNumber;
            accountData.VendorId = account.VendorId;
            accountData.Status.Id = account.AccountStatusType.Id;
            accountData.Status.DisplayName = account.AccountStatusType.DisplayName;

            accountData.Notes = account.Notes;
            accountData.HasPets = account.HasPets;
            accountData.ServiceProviderAccountNumber = account.ServiceProviderAccountNumber;
            accountData.ServicePackageId = account.ServicePackageId;
            accountData.ComplianceNotificationInHours = account.ComplianceNotificationInHours;
            accountData.ComplianceNotificationEnabled = account.ComplianceNotificationEnabled;
        }


        /// <summary>
        /// Unlike GetAccount, a missing account throws BaseServerException with
        /// InvalidAccountNumber, both as Response and at the start of the message.
        /// </summary>
        public int GetAccountId(string accountNumber)
        {
            int accountId = 0;

            using var db = new HC_DBEntities();
            var account = db.Accounts.FirstOrDefault(a => a.AccountNumber.Equals(accountNumber));
            if (account == null)
                throw new BaseServerException($"{ResponseCode.InvalidAccountNumber}{System.Environment.NewLine}" +
                    $"Failed to get account id!")
                { Response = ResponseCode.InvalidAccountNumber };
            accountId = account.Id;

            return accountId;
        }

        /// <summary>
        /// Before changing the status, the account's current values are copied into AccountHistory,
        /// so the history row keeps the old status and old UpdatedUtc. statusId is written as given
        /// and not checked against AccountStatusTypes here.
        /// </summary>
        public void SetAccountStatus(string account, int statusId)
        {
            using var db = new HC_DBEntities();
            var serviceProviderAccount = db.Accounts.FirstOrDefault(a => a.AccountNumber == account);
            if (serviceProviderAccount == null)
                throw new ServicePackageValidationException() { Response = ResponseCode.InvalidAccountNumber };

            db.AccountHistory.Add(new AccountHistory
            {
                AccountNumber = serviceProviderAccount.AccountNumber,
                VendorId = serviceProviderAccount.VendorId,
                Status = serviceProviderAccount.Status,
                ServicePackageId = serviceProviderAccount.ServicePackageId,
                HasPets = serviceProviderAccount.HasPets,
                Notes = serviceProviderAccount.Notes,
                ServiceProviderAccountNumber = serviceProviderAccount.ServiceProviderAccountNumber,
                CreatedUtc = serviceProviderAccount.CreatedUtc,
                UpdatedUtc = serviceProviderAccount.UpdatedUtc
            });

            serviceProviderAccount.Status = statusId;

            serviceProviderAccount.UpdatedUtc = _dateTimeProviderDataAccess.GetDbUtcTime();

            // Commits the history row and the status change together.
            db.SaveChanges();
        }
        /// <summary>
        /// Uses the batch lookup with one number. The dictionary indexer throws
        /// KeyNotFoundException when the account does not exist.
        /// </summary>
        public IAccountStatus GetAccountStatus(string accountNumber)
        {
            return GetAccountsCurrentStatus(new List<string>() { accountNumber })[accountNumber];
        }

        /// <summary>
        /// Builds one IAccountStatus for each status type owned by the vendor and passes it to
        /// AddOrUpdate. A vendor with no types gives an empty collection.
        /// </summary>
        public IAccountStatuses GetVendorsAccountStatuses(int vendorId)
        {
            var accountStatuses =
                IocManager.Instance.Resolve<IAccountStatuses>();

            using var db = new HC_DBEntities();
            foreach (var statusObj in db.AccountStatusTypes.Where(o => o.VendorId == vendorId))
            {
                var statusO = BuildAccountStatusFromDb(statusObj);
                accountStatuses.AddOrUpdate(statusO);
            }
            return accountStatuses;
        }

        /// <summary>
        /// Maps a status-type row to a fresh IoC-resolved IAccountStatus. GetVendorsAccountStatuses
        /// and GetAccountsCurrentStatus both use it.
        /// </summary>
        private IAccountStatus BuildAccountStatusFromDb(AccountStatusTypes statusObj)
        {
            var accountStatus = IocManager.Instance.Resolve<IAccountStatus>();
            accountStatus.VendorId = statusObj.VendorId;
            accountStatus.Description = statusObj.Description;
            accountStatus.Id = statusObj.Id;
            accountStatus.IsDefault = statusObj.IsDefault;
            accountStatus.DisplayName = statusObj.DisplayName;
            accountStatus.KeyId = statusObj.KeyId;
            return accountStatus;
        }

        /// <summary>
        /// Numbers with no matching account are simply absent from the result. Repeated numbers in
        /// the input do no harm, because the query returns each row once. Two account rows with the
        /// same number would make Add throw.
        /// </summary>
        public Dictionary<string, IAccountStatus> GetAccountsCurrentStatus(List<string> accountNumbers)
        {
            Dictionary<string, IAccountStatus> retStatuses = new Dictionary<string, IAccountStatus>();
            using var db = new HC_DBEntities();
            foreach (var acc in db.Accounts.Where(o => accountNumbers.Contains(o.AccountNumber)).ToList())
            {
                retStatuses.Add(acc.AccountNumber, BuildAccountStatusFromDb(acc.AccountStatusType));
            }

            return retStatuses;
        }
        #endregion
        /// <summary>
        /// Upserts the current state row and always appends a history row, both stamped with the
        /// caller's event time rather than the database time.
        /// </summary>
        public void SaveAccountState(string accountNumber, string systemName, string stateName, string stateValue,
            string additionalData, DateTime eventDateTimeUtc)
        {
            using var db = new HC_DBEntities();
            var account = db.Accounts.FirstOrDefault(o => o.AccountNumber == accountNumber);
            if (account == null)
            {
                // An unknown account stops the call before any state or history row is staged.
                throw new Exception($"Missing account number {accountNumber}");
            }

            // The match includes StateValue. The same value reported again updates the existing
            // row's AdditionalData and UpdatedUtc. A different value finds no row and adds a new
            // one.
            var accountState =
                db.AccountStates.FirstOrDefault(o =>
                o.AccountId == account.Id &&
                o.ExternalSystemName == systemName &&
                o.StateType == stateName &&
                o.StateValue == stateValue);

            if (accountState != null)
            {
                accountState.StateValue = stateValue;
                accountState.AdditionalData = additionalData;
                accountState.UpdatedUtc = eventDateTimeUtc;


            }
            else
            {
                accountState = new AccountStates()
                {
                    AccountId = account.Id,
                    ExternalSystemName = systemName,
                    StateType = stateName,
                    StateValue = stateValue,
                    AdditionalData = additionalData,
                    CreatedUtc = eventDateTimeUtc,
                    UpdatedUtc = eventDateTimeUtc
                };
                db.AccountStates.Add(accountState);
            }

            // The history row is added on both branches, so every call leaves a record.
            var accountStateHistory = new AccountStatesHistory()
            {
                AccountId = account.Id,
                ExternalSystemName = systemName,
                StateType = stateName,
                StateValue = stateValue,
                AdditionalData = additionalData,
                CreatedUtc = eventDateTimeUtc
            };
            db.AccountStatesHistory.Add(accountStateHistory);

            db.SaveChanges();

        }

        /// <summary>
        /// Picks the newest row by UpdatedUtc, because SaveAccountState can leave several rows for
        /// one system and state type. Returns null when none exist.
        /// </summary>
        public IExternalSystemEventStates GetAccountState(string accountNumber, string systemName, string stateType)
        {
            using var db = new HC_DBEntities();
            var retVal = IocManager.Instance.Resolve<IExternalSystemEventStates>();
            var accountState =
                db.AccountStates
                .Where(o => o.Account.AccountNumber == accountNumber && o.ExternalSystemName == systemName && o.StateType == stateType)
                .OrderByDescending(o => o.UpdatedUtc)
                .FirstOrDefault();

            if (accountState != null)
            {
                retVal.AccountId = accountState.AccountId;
                retVal.AccountStateId = accountState.Id;
                retVal.StateType = accountState.StateType;
                retVal.StateValue = accountState.StateValue;
                retVal.AdditionalData = accountState.AdditionalData;
                retVal.StateLatestTime = accountState.UpdatedUtc;
            }
            else
            {
                retVal = null;
            }
            return retVal;

        }

        /// <summary>
        /// Delegates to the stored-procedure helper. The choice of account is made there, not in
        /// this class.
        /// </summary>
        public string GetVendorAvailableAccountNumber(int vendorId)
        {
            return StoredProcedures.StoredProcedureHelper.VendorGetAvailableAccount(vendorId);
        }


        /// <summary>
        /// Ranges are inclusive. StarterNumber 100 with ApplianceCount 10 covers 100 to 109, so 109
        /// matches and 110 does not. A range with a count of 0 matches nothing.
        /// </summary>
        public bool CheckDeviceSerialNumberInRange(int vendorId, VendorRegistrationApplianceTypes ApplianceType, int SerialNumber)
        {
            using var db = new HC_DBEntities();
            foreach (var regRange in db.VendorRegistrationApplianceRanges.Where(o => o.VendorId == vendorId && o.ApplianceType == (int)ApplianceType))
            {
                if (SerialNumber >= regRange.StarterNumber && SerialNumber <= regRange.StarterNumber + regRange.ApplianceCount - 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The account number must be an unused entry in the vendor's pool, meaning InUse is null.
        /// Otherwise an error is logged and VendorAccountAlreadyInUse is thrown before anything is
        /// staged.
        /// </summary>
        public IDeviceAdl RegisterAccountAndChildren(IAddAccountAndChildren accountData)
        {
            var timeUtc = _dateTimeProviderDataAccess.GetDbUtcTime();
            using var db = new HC_DBEntities();
            var vendorAvailableAccount = db.VendorAvailableAccounts.FirstOrDefault(o => o.VendorId == accountData.AccountDetails.VendorId && o.AccountNumber == accountData.AccountDetails.AccountNumber && o.InUse == null);
            if (vendorAvailableAccount == null)
            {
                _logger.Error(null, nameof(RegisterAccountAndChildren), $"account {accountData.AccountDetails.AccountNumber} is signed in use at VendorAvailableAccounts ");
                throw new BaseServerException()
                {
                    Response = ResponseCode.VendorAccountAlreadyInUse
                };
            }

            // Creation and claiming the pool entry share one context and one SaveChanges, so the
            // account is not stored without its pool entry marked in use.
            var apt = CreateAccountAndChildren(accountData, timeUtc, db);
            vendorAvailableAccount.InUse = timeUtc;

            db.SaveChanges();

            // Only the first device and the first panel from the created set are used. First()
            // throws if either list is empty. Device details are reloaded after the save and then
            // used for the paired notification.
            var deviceDetail = apt.DeviceList.First();
            var deviceData = LoadDeviceDetails(db, deviceDetail.Value.InstallationTbl, null);
            var panelDetail = apt.PanelList.First();
            NotifyOnDevicePaired(panelDetail.Value.CpId, deviceData.Label);
            return deviceData;
        }

        /// <summary>
        /// Claims a free pool entry with a fixed constant timestamp instead of the database time.
        /// An entry that is missing or already claimed is left as is.
        /// </summary>
        public void SetAvailableAccountInUse(int vendorId, string accountNubmer)

        {
            using var db = new HC_DBEntities();
            var aa = db.VendorAvailableAccounts.FirstOrDefault(o => o.VendorId == vendorId && o.AccountNumber == accountNubmer && o.InUse == null);
            if (aa != null)
            {
                aa.InUse = new DateTime(1981, 9, 11, 12, 0, 0);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Three-way result: null when the vendor has no such entry, true when it is unclaimed,
        /// false when InUse is set.
        /// </summary>
        public bool? IsAccountFreeInAvailableAccounts(int vendorId, string accountNubmer)
        {
            using var db = new HC_DBEntities();
            var aa = db.VendorAvailableAccounts.FirstOrDefault(o => o.VendorId == vendorId && o.AccountNumber == accountNubmer);
            return aa == null ? null : aa.InUse == null;
        }

        /// <summary>
        /// Only claimed entries are touched. Both InUse and InRegistration are cleared, so the
        /// number becomes free for registration again.
        /// </summary>
        public void FreeFromAvailableAccounts(int vendorId, string accountNubmer)

        {
            using var db = new HC_DBEntities();
            var aa = db.VendorAvailableAccounts.FirstOrDefault(o => o.VendorId == vendorId && o.AccountNumber == accountNubmer && o.InUse.HasValue);
            if (aa != null)
            {
                aa.InUse = null;
                aa.InRegistration = null;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Same order as registration: stage the changes, commit, then reload the device and notify
        /// using the installation's panel CpId.
        /// </summary>
        public IDeviceAdl UpdateAccountAndPairDevice(IAddAccountAndChildren accountData)
        {
            var timeUtc = _dateTimeProviderDataAccess.GetDbUtcTime();

            using var db = new HC_DBEntities();
            var installation = UpdateAccountAndPairDevice(accountData, timeUtc, db);
            db.SaveChanges();
            var device = LoadDeviceDetails(db, installation, null);
            NotifyOnDevicePaired(installation.CpTbl.CpId, device.Label);
            return device;
        }
        /// <summary>
        /// First throws InvalidOperationException when the account is missing. A status display
        /// name not defined for the account's vendor leaves the account unchanged, with no error.
        /// </summary>
        public void UpdateAccountStatus(string newAccountNumber, string accountStatus)
        {
            using var db = new HC_DBEntities();
            var account = db.Accounts.First(o => o.AccountNumber == newAccountNumber);
            var accountStatusType = db.AccountStatusTypes.FirstOrDefault(o => o.DisplayName == accountStatus && o.VendorId == account.VendorId);
            if (accountStatusType != null)
            {
                account.Status = accountStatusType.Id;
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Static and shared by all instances. In the code shown, only the registration failure
        /// path writes to it.
        /// </summary>
        static readonly Logger _logger = new Logger(typeof(DevicesDataAccess), ElraRaLogicalUnit.DataAccess);
    }
}
