/*
 * A vendor's service packages as a mutable list, with lookups by code, numeric id and
 * control-panel package id, and a default per panel package and device type.
 */
using ElraRa.Infrastructure.Enums;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.ServicePackages;

public interface IVendorServicePackages : IList<IVendorServicePackage>
{
    IVendorServicePackage GetDefault(PanelServicePackages panelServicePackage, PanelDeviceTypes panelDeviceType, bool ignoreDisabledForNew = false);
    IVendorServicePackage GetByPackageCode(string packageCode);
    IVendorServicePackage GetByPackageId(int packageId);
    List<IVendorServicePackage> GetByControlPanelServicePackageId(int controlPanelServicePackageId);
}
