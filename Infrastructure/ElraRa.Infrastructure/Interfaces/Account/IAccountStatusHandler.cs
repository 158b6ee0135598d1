/*
 * Contract for setting an account's status by name and looking statuses up per vendor, including
 * that vendor's default.
 */
using ElraRa.Infrastructure.Interfaces.Api;

namespace ElraRa.Infrastructure.Interfaces.Account
{
    public interface IAccountStatusHandler
    {
        void SetAccountStatus(string account, string status, int vendorId);
        IAccountStatus GetDefaultAccountStatus(int vendorId);
        IAccountStatus GetAccountStatusByName(int vendorId, string status);
    }
}
