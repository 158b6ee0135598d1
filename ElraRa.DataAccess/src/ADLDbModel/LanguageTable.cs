/*
 * Entity row for a supported language with its key, names, country and an optional right-to-left
 * flag. The constructor seeds ResourceLocalizedValues and VendorNames with empty sets. The first
 * is the many side of the LanguageId relationship configured in OnModelCreating, so localized
 * values for this language collect there.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class LanguageTable
    {
        public LanguageTable()
        {
            ResourceLocalizedValues = new HashSet<ResourceLocalizedValues>();
            VendorNames = new HashSet<VendorNames>();
        }

        public int LanguageID { get; set; }
        public string LanguageName { get; set; }
        public string LanguageKey { get; set; }
        public string CountryName { get; set; }
        public bool? RightToLeft { get; set; }
        public string InLanguage { get; set; }

        public virtual ICollection<ResourceLocalizedValues> ResourceLocalizedValues { get; set; }
        public virtual ICollection<VendorNames> VendorNames { get; set; }
    }
}
