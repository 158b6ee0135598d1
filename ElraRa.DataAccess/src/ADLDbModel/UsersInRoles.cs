/*
 * Entity pairing a user Guid with a role Guid, with no other columns.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UsersInRoles
{
    public Guid UserId { get; set; }

    public Guid RoleId { get; set; }
}
