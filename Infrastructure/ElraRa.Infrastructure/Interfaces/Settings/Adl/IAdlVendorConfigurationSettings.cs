/*
 * Exposes a vendor's user-count limits per service package through a getter-only list.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface IAdlVendorConfigurationSettings
    {
        IList<IVendorConfigurationUsersLimitation> UsersLimitationForServiceType { get; }
    }
}
