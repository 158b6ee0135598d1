/*
 * Holds the list of per-service-type user limits it is given; the list reference is stored as
 * passed, so later changes to that list show through.
 */
using ElraRa.Infrastructure.Interfaces.Settings.Adl;

namespace ElraRa.Infrastructure.Settings
{
    public class AdlVendorConfigurationSettings : IAdlVendorConfigurationSettings
    {
        public AdlVendorConfigurationSettings(IList<IVendorConfigurationUsersLimitation> usersLimitationForServiceType)
        {
            UsersLimitationForServiceType = usersLimitationForServiceType;
        }

        public IList<IVendorConfigurationUsersLimitation> UsersLimitationForServiceType { get; }
    }
}
