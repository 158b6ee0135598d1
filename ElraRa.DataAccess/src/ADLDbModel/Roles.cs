/*
 * Describes a role by name and description, with creation and update dates, and owns the
 * collections of its action group links and user role vendor group links.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class Roles
    {
        /// <summary>
        /// Starts both collections as empty sets, so a new role can take related rows at once
        /// without a null check.
        /// </summary>
        public Roles()
        {
            this.RoleActionGroups = new HashSet<RoleActionGroups>();
            this.UserRoleVendorGroups = new HashSet<UserRoleVendorGroups>();
        }
    
        public int Id { get; set; }
        public string RoleName { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsAllActions { get; set; }
        public System.DateTime CreatedDate { get; set; }
        public System.DateTime UpdatedDate { get; set; }
    
        public virtual ICollection<RoleActionGroups> RoleActionGroups { get; set; }
        public virtual ICollection<UserRoleVendorGroups> UserRoleVendorGroups { get; set; }
    }
}
