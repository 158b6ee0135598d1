/*
 * Plain data holder for one vendor account status: its ids, its description and display name, and
 * whether it is the default.
 */
using ElraRa.Infrastructure.Interfaces.Api;

namespace BL.Maintenance.ADLAccounts
{
    /// <summary>
    /// One of a vendor's account statuses.
    /// </summary>
    public class AccountStatus : IAccountStatus
    {
        public int Id { get; set; }
        public int KeyId { get; set; }
        public int VendorId { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public bool IsDefault { get; set; }
    }
}
