/*
 * Extra features specific to a package, filled from a JObject by Parse, or converted to and from a
 * key/value DTO collection.
 */
using Newtonsoft.Json.Linq;

namespace ElraRa.Infrastructure.ServicePackages;


public interface IVendorServicePackageAdditionalFeatures
{
    void Parse(JObject additionalFeatures);
    VendorServicePackageAdditionalFeaturesParameterDtoCollection ToAdditionalFeaturesParameterDtoCollection();
    void LoadFrom(VendorServicePackageAdditionalFeaturesParameterDtoCollection additionalFeaturesParameterCollection);
}
