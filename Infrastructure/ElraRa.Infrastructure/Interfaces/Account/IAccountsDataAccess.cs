/*
 * Contract for account storage: lookups by account number, status and external-state writes,
 * per-vendor available account numbers, and registering or updating an account with its devices.
 */
using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Entites.Panels;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Interfaces.Device;

namespace ElraRa.Infrastructure.Interfaces.Account
{
    public interface IAccountsDataAccess
    {
        IAccount GetAccount(string accountNumber);
        int GetAccountId(string accountNumber);
        /// <summary>
        /// Takes a numeric status id, whereas IAccountStatusHandler.SetAccountStatus takes a status
        /// name and vendor.
        /// </summary>
        void SetAccountStatus(string account, int statusId);
        IAccountStatus GetAccountStatus(string accountNumber);
        IAccountStatuses GetVendorsAccountStatuses(int vendorId);
        Dictionary<string, IAccountStatus> GetAccountsCurrentStatus(List<string> accountNumbers);
        /// <summary>
        /// Stores one system's named state value with extra data and event time; GetAccountState
        /// reads it back by system and state type.
        /// </summary>
        void SaveAccountState(string accountNumber, string systemName, string stateName, string stateValue, string additionalData, DateTime eventDateTimeUtc);
        void UpdateAccount(IAccount account);
        bool CheckAccountNumberExists(string accountNumber);
        List<PanelIdData> GetAccountsForVendors(int[] vendorIds);
        IExternalSystemEventStates GetAccountState(string accountNumber, string systemName, string stateType);
        /// <summary>
        /// Works with SetAvailableAccountInUse and FreeFromAvailableAccounts over the same vendor's
        /// account numbers.
        /// </summary>
        string GetVendorAvailableAccountNumber(int vendorId);
        bool CheckDeviceSerialNumberInRange(int vendorId, VendorRegistrationApplianceTypes ApplianceType, int SerialNumber);
        IDeviceAdl RegisterAccountAndChildren(IAddAccountAndChildren accountData);
        void SetAvailableAccountInUse(int vendorId, string accountNubmer);
        /// <summary>
        /// Returns bool?, so a null answer exists besides true and false.
        /// </summary>
        bool? IsAccountFreeInAvailableAccounts(int vendorId, string accountNubmer);
        void FreeFromAvailableAccounts(int vendorId, string accountNubmer);
        /// <summary>
        /// Takes the same IAddAccountAndChildren input as RegisterAccountAndChildren and likewise
        /// returns an IDeviceAdl.
        /// </summary>
        IDeviceAdl UpdateAccountAndPairDevice(IAddAccountAndChildren accountData);
        void UpdateAccountStatus(string newAccountNumber, string accountStatus);
    }
}
