/*
 * ShouldRun takes an identifier string; Validate checks a vendor id and code name.
 */
namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorValidator
    {
        bool ShouldRun(string identifier);

        bool Validate(int vendorId, string codeName);
    }
}
