/*
 * ShouldRun selects by vendor id and code; Validate takes no arguments.
 */
namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorServicePackageValidator
    {
        bool ShouldRun(int vendorId, string codeName);

        bool Validate();
    }
}
