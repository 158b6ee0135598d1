/*
 * Links one Actions row to one RoleActionGroups row by their ids, with navigation references to
 * both ends.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class RoleActionGroupIrregularActions
    {
        public int Id { get; set; }
        public int ActionId { get; set; }
        public int RoleActionGroupId { get; set; }
    
        public virtual Actions Action { get; set; }
        public virtual RoleActionGroups RoleActionGroup { get; set; }
    }
}
