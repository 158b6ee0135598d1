/*
 * Entity holding one earlier Password value for a CmsUserTbl user, stamped with UpdateTime.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserPasswordHistory
{
    public Guid RowId { get; set; }

    public int UserId { get; set; }

    public string Password { get; set; } = null!;

    public DateTime UpdateTime { get; set; }

    public virtual CmsUserTbl CmsUserTbl { get; set; } = null!;
}
