/*
 * Entity giving a Users row, not a CmsUserTbl row, a role from Roles, optionally within one vendor
 * group.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserRoleVendorGroups
{
    public int Id { get; set; }

    public int UserId { get; set; }

    public int RoleId { get; set; }

    public DateTime? CreatedDate { get; set; }

    public DateTime? UpdatedDate { get; set; }

    /// <summary>
    /// When this is null, VendorGroup is null. Role and User are always expected.
    /// </summary>
    public int? VendorGroupId { get; set; }

    public virtual Roles Role { get; set; } = null!;

    public virtual Users User { get; set; } = null!;

    public virtual VendorGroups? VendorGroup { get; set; }
}
