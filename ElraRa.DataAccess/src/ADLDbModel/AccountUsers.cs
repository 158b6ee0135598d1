/*
 * Entity joining an account to a CmsUserTbl row, with an optional PanelId and a CpTbl navigation
 * alongside it.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class AccountUsers
{
    public int Id { get; set; }

    public int AccountId { get; set; }

    public int CmsUserId { get; set; }

    public int? PanelId { get; set; }

    public virtual Accounts Account { get; set; }

    public virtual CmsUserTbl CmsUserTbl { get; set; }

    public virtual CpTbl CpTbl { get; set; }
}
