/*
 * A list of vendor service packages with lookup helpers. It can pick the default package for a
 * panel service package and device type, or find packages by code, by id or by control panel
 * service package code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
	public class VendorServicePackages : List<IVendorServicePackage>, IVendorServicePackages
	{
		public IVendorServicePackage GetDefault(LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages panelServicePackage, ElraRa.Infrastructure.Enums.PanelDeviceTypes panelDeviceType, bool ignoreDisabledForNew = false)
        {
            IVendorServicePackage result = null;
            // When ignoreDisabledForNew is true, only packages enabled for new accounts are kept.
            // Each kept package must have a ware type that matches both the device type and the
            // service package.
            List<IVendorServicePackage> servicePackages = this.Where(o => (!ignoreDisabledForNew || o.EnabledForNewAccount) && o.ControlPanelWareTypes.Any(z => z.PanelDeviceType == panelDeviceType && z.PanelServicePackage == panelServicePackage)).ToList();
            result = servicePackages.FirstOrDefault(o => o.IsDefault);
            // If no candidate is flagged IsDefault, the lowest Id wins. For example, if candidates
            // have ids 7 and 3 and neither is default, 3 is returned. If nothing matched, the
            // result is null.
            if (result == null)
            {
                result = servicePackages.OrderBy(o => o.Id).FirstOrDefault();
            }

            return result;
        }

		public IVendorServicePackage GetByPackageCode(string packageCode)
        {
            // The match ignores case and culture, returns the first one in list order, and gives
            // null if none matches.
            return this.FirstOrDefault(o => o.PackageCode.Equals(packageCode, StringComparison.InvariantCultureIgnoreCase));
        }

		public IVendorServicePackage GetByPackageId(int packageId)
        {
            return this.FirstOrDefault(o => o.Id == packageId);
        }

		public List<IVendorServicePackage> GetByControlPanelServicePackageId(int controlPanelServicePackageId)
        {
            // Returns every package whose code list contains the id, or an empty list.
            return this.Where(o => o.ControlPanelServicePackageCodes.Contains(controlPanelServicePackageId)).ToList();
        }
	}
}
