/*
 * Entity for a per-vendor block of one appliance type, given as StarterNumber and ApplianceCount,
 * with a UTC creation time.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorRegistrationApplianceRanges
{
    public int Id { get; set; }

    public int VendorId { get; set; }

    public int ApplianceType { get; set; }

    public int StarterNumber { get; set; }

    public int ApplianceCount { get; set; }

    public DateTime CreatedUtc { get; set; }

    public virtual VendorTbl Vendor { get; set; } = null!;
}
