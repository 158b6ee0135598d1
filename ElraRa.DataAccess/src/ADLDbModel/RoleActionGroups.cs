/*
 * Joins a role to an action group by id, carries a required IsAllActions flag, and references both
 * related rows.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class RoleActionGroups
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public int ActionGroupId { get; set; }
        public bool IsAllActions { get; set; }
    
        public virtual ActionGroups ActionGroup { get; set; }
        public virtual Roles Role { get; set; }
    }
}
