/*
 * A service package that also carries its additional-features object.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public interface IVendorServicePackageWithAdditionalFeatures : IVendorServicePackage
{
    IVendorServicePackageAdditionalFeatures AdditionalFeatures { get; set; }
}
