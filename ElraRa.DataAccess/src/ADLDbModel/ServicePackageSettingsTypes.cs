/*
 * Defines a service package setting type by name, group id, kind and validator class identifier,
 * and collects the defaults and per-account values that use it.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class ServicePackageSettingsTypes
    {
        /// <summary>
        /// Both collections start as empty sets, so they are non-null right after construction.
        /// </summary>
        public ServicePackageSettingsTypes()
        {
            this.ServicePackageDefaults = new HashSet<ServicePackageDefaults>();
            this.ServicePackageSettings = new HashSet<ServicePackageSettings>();
        }
    
        public int Id { get; set; }
        public System.Guid RowId { get; set; }
        public string Name { get; set; }
        public int SettingsGroupId { get; set; }
        public int SettingsType { get; set; }
        public string ValidatorClassIdentifier { get; set; }
    
        public virtual ICollection<ServicePackageDefaults> ServicePackageDefaults { get; set; }
        public virtual ICollection<ServicePackageSettings> ServicePackageSettings { get; set; }
    }
}
