/*
 * Declares no members; only the type itself is available to implementers and callers.
 */
namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorServicePackageAdditionalFeaturesBralatra
    {
    }
}
