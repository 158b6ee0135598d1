/*
 * Entity for a role made of an integer id, a description, and creation and update dates.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserRoles
{
    public int Id { get; set; }

    public string Description { get; set; } = null!;

    public DateTime CreatedDate { get; set; }

    public DateTime UpdatedDate { get; set; }
}
