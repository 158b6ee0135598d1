/*
 * Entity for a person with names and an optional vendor group id. It navigates to role assignments
 * and, twice, to batch command references, once for the created-by relation and once for the
 * modified-by relation.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class Users
{
    public int Id { get; set; }

    public string? FirstName { get; set; }

    public string LastName { get; set; } = null!;

    /// <summary>
    /// There is no navigation for this id here. Roles within a group go through
    /// UserRoleVendorGroups.
    /// </summary>
    public int? VendorGroupId { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime UpdatedDate { get; set; }

    public virtual ICollection<BatchCommandReferences> BatchCommandReferencesCreatedByNavigation { get; set; } = new HashSet<BatchCommandReferences>();

    public virtual ICollection<BatchCommandReferences> BatchCommandReferencesModifiedByNavigation { get; set; } = new HashSet<BatchCommandReferences>();

    public virtual ICollection<UserRoleVendorGroups> UserRoleVendorGroups { get; set; } = new HashSet<UserRoleVendorGroups>();
}
