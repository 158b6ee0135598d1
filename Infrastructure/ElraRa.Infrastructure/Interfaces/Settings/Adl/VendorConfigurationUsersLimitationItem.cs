/*
 * Pairs one caregiver type with MaxValue, the integer limit a vendor configuration sets for users
 * of that type.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public class VendorConfigurationUsersLimitationItem : IVendorConfigurationUsersLimitationItem
    {
        public CareGiverType CareGiverType { get; set; }
        public int MaxValue { get; set; }
    }
}
