/*
 * Vendor-level emergency call settings: an enable flag, the vendor phone number, and whether users
 * who are not administrators may change them.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class ActiveEmergencyCallVendorSettings : IActiveEmergencyCallVendorSettings
    {
        public bool EnableCall { get; set; }
        public string PhoneNumber { get; set; }
        public bool AllowChangesNotByAdmin { get; set; }
    }
}
