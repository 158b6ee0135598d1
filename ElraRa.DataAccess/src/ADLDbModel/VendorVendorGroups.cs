/*
 * Entity placing a vendor in a vendor group. VendorId and ParentId are nullable, and Vendor is
 * null whenever VendorId is.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorVendorGroups
{
    public int Id { get; set; }

    public int? VendorId { get; set; }

    public int VendorGroupId { get; set; }

    public DateTime? CreatedDate { get; set; }

    public DateTime? UpdatedDate { get; set; }

    public int? ParentId { get; set; }

    public virtual VendorTbl? Vendor { get; set; }

    public virtual VendorGroups VendorGroup { get; set; } = null!;
}
