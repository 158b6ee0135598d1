/*
 * Storage operations for vendor service packages: reading a vendor's packages or one package by
 * code, saving packages and their default settings, and reading or assigning the package for an
 * account.
 */
using ElraRa.Infrastructure.Entites.ServicePackges;

namespace ElraRa.Infrastructure.ServicePackages;


public interface IServicePackageDataAccess
{
    IVendorServicePackages GetPackages(int vendorId);
    IVendorServicePackage GetPackage(int vendorId, string packageCode);
    /// <summary>
    /// The panel hardware list is passed as a separate argument from the package itself.
    /// </summary>
    IVendorServicePackage AddOrUpdateServicePackage(int vendorId, IVendorServicePackage servicePackage, List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares);
    IServicePackageDefaultSettings AddOrUpdateServicePackageDefaultSettings(int vendorId, string servicePackageCode, IServicePackageDefaultSettings servicePackageDefaultSettings);
    IVendorServicePackage GetPackageForAccount(string accountNumber);
    /// <summary>
    /// Takes the package by identifier only, with its additional features passed alongside.
    /// </summary>
    void SetServicePackage(string account, IVendorServicePackageIdentifier servicePackageIdentifier, IVendorServicePackageAdditionalFeatures additionalFeatures);
    List<IVendorServicePackage> GetAllPackages();
    IVendorServicePackageWithAdditionalFeatures GetServicePackageWithAdditionalFeaturesForAccountByAccountIdentifier(string accountNumber);
}
