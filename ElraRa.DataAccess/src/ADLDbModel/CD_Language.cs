/*
 * Language lookup keyed by a byte LanguageCode, with English and local names, a culture name, an
 * optional enabled flag and its time zone translations.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class CD_Language
    {
        public CD_Language()
        {
            CD_TimeZone_Translations = new HashSet<CD_TimeZone_Translations>();
        }

        /// <summary>
        /// A byte key allows at most 256 distinct codes, 0 through 255.
        /// </summary>
        public byte LanguageCode { get; set; }
        public string LanguageNameEnglish { get; set; } = null!;
        public string LanguageNameLocal { get; set; } = null!;
        public string CultureName { get; set; } = null!;
        public bool? IsEnabled { get; set; }

        public virtual ICollection<CD_TimeZone_Translations> CD_TimeZone_Translations { get; set; }
    }
}
