/*
 * Represents a vendor's service package with a code name, ranking, analysis support and default
 * flag, and is the hub that accounts, account history, default installation and notification rows,
 * panel links, localized resources, hardware entries and setting defaults and values all refer
 * back to.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class ServicePackages
    {
        /// <summary>
        /// All nine collections start empty, so a new package can gather related rows without null
        /// checks.
        /// </summary>
        public ServicePackages()
        {
            this.AccountHistory = new HashSet<AccountHistory>();
            this.Accounts = new HashSet<Accounts>();
            this.DefaultInstallationTable = new HashSet<DefaultInstallationTable>();
            this.DefaultNotificationPreferences = new HashSet<DefaultNotificationPreferences>();
            this.PanelInformationServicePackages = new HashSet<PanelInformationServicePackages>();
            this.ResourceLocalizedValues = new HashSet<ResourceLocalizedValues>();
            this.ServicePackageDefaults = new HashSet<ServicePackageDefaults>();
            this.ServicePackageHardwares = new HashSet<ServicePackageHardwares>();
            this.ServicePackageSettings = new HashSet<ServicePackageSettings>();
        }
    
        public int Id { get; set; }
        public int VendorId { get; set; }
        /// <summary>
        /// EnabledForNewAccount is nullable, so besides true and false it can be unset; readers
        /// choose how null is treated.
        /// </summary>
        public Nullable<bool> EnabledForNewAccount { get; set; }
        public string CodeName { get; set; }
        public int ServiceRanking { get; set; }
        public bool SupportsAnalysis { get; set; }
        public bool IsDefault { get; set; }
        /// <summary>
        /// EntityClassIdentifier and ExternalId are free strings; this class does not check their
        /// format or uniqueness.
        /// </summary>
        public string EntityClassIdentifier { get; set; }
        /// <summary>
        /// Unlike most entities here, both timestamps are nullable.
        /// </summary>
        public Nullable<System.DateTime> CreatedUtc { get; set; }
        public Nullable<System.DateTime> UpdatedUtc { get; set; }
        public string ExternalId { get; set; }
    
        public virtual VendorTbl VendorTbl { get; set; }
        public virtual ICollection<AccountHistory> AccountHistory { get; set; }
        public virtual ICollection<Accounts> Accounts { get; set; }
        public virtual ICollection<DefaultInstallationTable> DefaultInstallationTable { get; set; }
        public virtual ICollection<DefaultNotificationPreferences> DefaultNotificationPreferences { get; set; }
        public virtual ICollection<PanelInformationServicePackages> PanelInformationServicePackages { get; set; }
        public virtual ICollection<ResourceLocalizedValues> ResourceLocalizedValues { get; set; }
        public virtual ICollection<ServicePackageDefaults> ServicePackageDefaults { get; set; }
        public virtual ICollection<ServicePackageHardwares> ServicePackageHardwares { get; set; }
        public virtual ICollection<ServicePackageSettings> ServicePackageSettings { get; set; }
    }
}
