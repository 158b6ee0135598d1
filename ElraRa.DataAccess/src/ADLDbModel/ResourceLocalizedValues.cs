/*
 * Maps a resource key, with an optional secondary key, to a localized string for one language and
 * entity type; the language id is required while the vendor and service package ids are nullable,
 * and each id has its own navigation reference.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ResourceLocalizedValues
    {
        public int Id { get; set; }
        public int LanguageId { get; set; }
        public int EntityType { get; set; }
        public string ResourceKey { get; set; }
        public string LocalizedValue { get; set; }
        public string Description { get; set; }
        public Nullable<int> VendorId { get; set; }
        public string SecondaryKey { get; set; }
        public Nullable<int> ServicePackageId { get; set; }
    
        public virtual LanguageTable Language { get; set; }
        public virtual ServicePackages ServicePackage { get; set; }
        public virtual VendorTbl Vendor { get; set; }
    }
}
