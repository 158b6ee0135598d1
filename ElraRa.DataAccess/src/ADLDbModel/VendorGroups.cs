/*
 * Entity for a named group of vendors, optionally under a customer. VendorVendorGroups links
 * vendors into the group, and UserRoleVendorGroups gives users roles within it.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorGroups
{
    public int Id { get; set; }

    public string GroupName { get; set; } = null!;

    public DateTime? CreatedDate { get; set; }

    public DateTime? UpdatedDate { get; set; }

    public int? CustomerId { get; set; }

    public virtual Customers? Customer { get; set; }

    public virtual ICollection<UserRoleVendorGroups> UserRoleVendorGroups { get; set; } = new HashSet<UserRoleVendorGroups>();

    public virtual ICollection<VendorVendorGroups> VendorVendorGroups { get; set; } = new HashSet<VendorVendorGroups>();
}
