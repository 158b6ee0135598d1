/*
 * Builds the additional-features object for a given package identity from a JObject of feature
 * values.
 */
using Newtonsoft.Json.Linq;

namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorServicePackageAdditionalFeaturesFactory
    {
        IVendorServicePackageAdditionalFeatures Get(IVendorServicePackageIdentifier servicePackageIdentifier, JObject additionalFeaturesObject);
    }
}
