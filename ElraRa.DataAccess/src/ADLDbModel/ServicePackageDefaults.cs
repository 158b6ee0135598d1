/*
 * Holds the default string value of one setting type for a service package, with UTC creation and
 * update stamps and references to both the package and the setting type.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ServicePackageDefaults
    {
        public int Id { get; set; }
        public int ServicePackageId { get; set; }
        public int SettingTypeId { get; set; }
        public string Value { get; set; }
        public System.DateTime CreatedUtc { get; set; }
        public System.DateTime UpdatedUtc { get; set; }
    
        public virtual ServicePackages ServicePackage { get; set; }
        public virtual ServicePackageSettingsTypes ServicePackageSettingsTypes { get; set; }
    }
}
