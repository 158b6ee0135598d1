/*
 * The user-count limits for one service package, given by code and by enum. It holds a list of
 * caps per caregiver type and a Clone method that returns a separate copy.
 */
using System.Collections.Generic;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface IVendorConfigurationUsersLimitation
    {
        string ServicePackageCode { get; set; }
        PanelServicePackages PanelServicePackage { get; set; }
        IList<IVendorConfigurationUsersLimitationItem> UserLimitation { get; }
        IVendorConfigurationUsersLimitation Clone();
    }
}
