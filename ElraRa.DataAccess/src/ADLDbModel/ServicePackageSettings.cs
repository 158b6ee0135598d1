/*
 * Holds an account's string value for one setting type of a service package, like
 * ServicePackageDefaults but with an AccountId and an Accounts reference, so defaults and
 * per-account values share the same setting types.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ServicePackageSettings
    {
        public int Id { get; set; }
        public int ServicePackageId { get; set; }
        public int SettingTypeId { get; set; }
        public int AccountId { get; set; }
        public string Value { get; set; }
        public System.DateTime CreatedUtc { get; set; }
        public System.DateTime UpdatedUtc { get; set; }
    
        public virtual Accounts Account { get; set; }
        public virtual ServicePackages ServicePackages { get; set; }
        public virtual ServicePackageSettingsTypes ServicePackageSettingsTypes { get; set; }
    }
}
