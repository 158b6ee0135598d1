/*
 * Vendor-level emergency call contract: an enable flag, a phone number, and whether
 * non-administrators may make changes.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IActiveEmergencyCallVendorSettings
    {
        bool EnableCall { get; set; }
        string PhoneNumber { get; set; }
        bool AllowChangesNotByAdmin { get; set; }
    }
}
