using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Api;

namespace ElraRa.Infrastructure.Interfaces.Account
{
    public interface IAccountsDataAccess
    {
        IAccount GetAccount(string accountNumber);
        int GetAccountId(string accountNumber);
        void SetAccountStatus(string account, int statusId);
        IAccountStatus GetAccountStatus(string accountNumber);
        IAccountStatuses GetVendorsAccountStatuses(int vendorId);
        Dictionary<string, IAccountStatus> GetAccountsCurrentStatus(List<string> accountNumbers);
        void SaveAccountState(string accountNumber, string systemName, string stateName, string stateValue, string additionalData, DateTime eventDateTimeUtc);
    }
}
