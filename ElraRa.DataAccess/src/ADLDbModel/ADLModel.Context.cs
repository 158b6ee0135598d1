/*
 * Exposes entity sets on an Entity Framework Core context, one DbSet per entity type, through
 * which queries and tracked changes for those types pass.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using Microsoft.EntityFrameworkCore;
    
    public partial class HC_DBEntities : DbContext
    {
        /// <summary>
        /// EF Core assigns these public settable DbSet properties when the context is constructed,
        /// and virtual lets derived types or test doubles replace them.
        /// </summary>
        public virtual DbSet<UserSessionTokenAdditionalParameters> UserSessionTokenAdditionalParameters { get; set; }
        public virtual DbSet<UserTypeExtndTbl> UserTypeExtndTbl { get; set; }
        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<UsersInRoles> UsersInRoles { get; set; }
        public virtual DbSet<UsersTempTokens> UsersTempTokens { get; set; }
        public virtual DbSet<VendorAvailableAccounts> VendorAvailableAccounts { get; set; }
        public virtual DbSet<VendorGroups> VendorGroups { get; set; }
        public virtual DbSet<VendorNames> VendorNames { get; set; }
        public virtual DbSet<VendorRegistrationApplianceRanges> VendorRegistrationApplianceRanges { get; set; }
        public virtual DbSet<VendorSettings> VendorSettings { get; set; }
        public virtual DbSet<VendorSettingsTypes> VendorSettingsTypes { get; set; }
        public virtual DbSet<VendorTbl> VendorTbl { get; set; }
        public virtual DbSet<VendorTimeZones> VendorTimeZones { get; set; }
        public virtual DbSet<VendorVendorGroups> VendorVendorGroups { get; set; }
        public virtual DbSet<trace> trace { get; set; }
        public virtual DbSet<vwPanelSearch> vwPanelSearch { get; set; }
        /// <summary>
        /// By EF Core convention the property name, not the type name, gives the default table
        /// name, so this set maps to NonImmediateCommands unless configured otherwise.
        /// </summary>
        public virtual DbSet<NonImmediateCommand> NonImmediateCommands { get; set; }
        public virtual DbSet<NonImmediateCommandsHistory> NonImmediateCommandsHistory { get; set; }
    }
}
