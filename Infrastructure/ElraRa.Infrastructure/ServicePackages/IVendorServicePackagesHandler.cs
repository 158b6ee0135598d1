/*
 * Service-package operations keyed by vendor and account: assigning a package and its features to
 * an account, validating a package for an account or a panel ware type, finding defaults, listing
 * packages, and saving packages and their default settings.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Entites.ServicePackges;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Enums;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorServicePackagesHandler
    {
        void SetServicePackage(string account, IVendorServicePackageIdentifier servicePackage, IVendorServicePackageAdditionalFeatures additionalFeatures);
        /// <summary>
        /// isNewAccount is false when omitted.
        /// </summary>
        bool Validate(string account, IVendorServicePackageIdentifier servicePackage, bool isNewAccount = false);
        bool Validate(IVendorServicePackageIdentifier servicePackage, ServicePackagePanelWareTypeDto panelWareType);
        IVendorServicePackage GetDefault(int vendorId, string accountNumber);
        /// <summary>
        /// This takes the device type before the panel package, the reverse of
        /// IVendorServicePackages.GetDefault; check the argument order at call sites.
        /// </summary>
        IVendorServicePackage GetDefault(int vendorId, PanelDeviceTypes panelDeviceType, PanelServicePackages panelServicePackage, bool ignoreDisabledForNew = false);
        IVendorServicePackage GetServicePackage(int vendorId, string packageCode);
        IVendorServicePackages GetPackages(int vendorId);
        /// <summary>
        /// Takes default user settings in addition to what
        /// IServicePackageDataAccess.AddOrUpdateServicePackage takes.
        /// </summary>
        IVendorServicePackage AddOrUpdateServicePackage(int vendorId, IVendorServicePackage servicePackage, List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares, List<DefaultUserSettings> defaultUserSettings);
        IServicePackageDefaultSettings AddOrUpdateServicePackageDefaultSettings(int vendorId, string servicePackageCode, IServicePackageDefaultSettings servicePackageDefaultSettings);
    }
}
