/*
 * One cap: the largest number of users allowed for a caregiver type.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface IVendorConfigurationUsersLimitationItem
    {
        CareGiverType CareGiverType { get; set; }
        int MaxValue { get; set; }
    }
}
