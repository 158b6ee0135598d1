/*
 * Contract for an account status entry with ids, a vendor, a description, a display name and a
 * default flag.
 */
namespace ElraRa.Infrastructure.Interfaces.Api;

public interface IAccountStatus
{
    int Id { get; set; }
    int KeyId { get; set; }
    int VendorId { get; set; }
    string Description { get; set; }
    string DisplayName { get; set; }
    bool IsDefault { get; set; }
}
