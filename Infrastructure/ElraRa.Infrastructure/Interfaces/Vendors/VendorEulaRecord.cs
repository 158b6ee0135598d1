/*
 * Settable implementation of IVendorEulaRecord; both strings start null.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class VendorEulaRecord : IVendorEulaRecord
{
    public string Link { get; set; }
    public string Version { get; set; }
}
