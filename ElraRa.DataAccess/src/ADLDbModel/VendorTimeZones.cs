/*
 * Entity listing one time zone id for a vendor, with IsDefault marking the vendor's default.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorTimeZones
{
    public int Id { get; set; }

    public int VendorId { get; set; }

    public int TimeZoneId { get; set; }

    public bool IsDefault { get; set; }

    public virtual VendorTbl Vendor { get; set; } = null!;
}
