/*
 * Holds a vendor's EULA link and version as settable strings; VendorEulaRecord implements it.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IVendorEulaRecord
{
    string Link { get; set; }
    string Version { get; set; }
}
