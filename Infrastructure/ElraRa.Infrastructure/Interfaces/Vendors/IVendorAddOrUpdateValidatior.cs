/*
 * Validates a whole vendor before it is added or updated.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors
{
    public interface IVendorAddOrUpdateValidatior
    {
        void Validate(IVendor vendor);
    }
}
