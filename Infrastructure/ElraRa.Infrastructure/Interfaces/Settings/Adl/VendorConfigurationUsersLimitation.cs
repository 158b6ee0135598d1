/*
 * Holds one service package's caregiver caps in a list created with the object. The property has
 * no setter, so UserLimitation is never null. Clone builds a new object and copies each cap into a
 * new item, so the copy's list can be changed alone.
 */
using System.Collections.Generic;
using System.Linq;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public class VendorConfigurationUsersLimitation : IVendorConfigurationUsersLimitation
    {
        public string ServicePackageCode { get; set; }
        public PanelServicePackages PanelServicePackage { get; set; }
        public IList<IVendorConfigurationUsersLimitationItem> UserLimitation { get; } = new List<IVendorConfigurationUsersLimitationItem>();

        /// <summary>A copy with its own list of copied limits, so changing the copy leaves this one as it is.</summary>
        public IVendorConfigurationUsersLimitation Clone()
        {
            var clone = new VendorConfigurationUsersLimitation { ServicePackageCode = ServicePackageCode, PanelServicePackage = PanelServicePackage };
            // Each cap becomes a VendorConfigurationUsersLimitationItem whatever its original
            // class, keeping only CareGiverType and MaxValue. For example, two caps give two new
            // items in the same order.
            foreach (var item in UserLimitation.Select(o => new VendorConfigurationUsersLimitationItem { CareGiverType = o.CareGiverType, MaxValue = o.MaxValue }))
            {
                clone.UserLimitation.Add(item);
            }
            return clone;
        }
    }
}
