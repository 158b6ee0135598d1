/*
 * Time zone row holding both an Olson id and a Windows id, with a display name, the country it
 * belongs to and per-language translations.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class CD_TimeZone
    {
        public CD_TimeZone()
        {
            CD_TimeZone_Translations = new HashSet<CD_TimeZone_Translations>();
        }

        public int Id { get; set; }
        public string OlsonId { get; set; } = null!;
        public string WindowsId { get; set; } = null!;
        public string WindowsDisplayName { get; set; } = null!;
        public int CountryId { get; set; }
        /// <summary>
        /// Non-nullable, unlike CD_Language.IsEnabled, so a new instance defaults to false.
        /// </summary>
        public bool IsEnabled { get; set; }

        public virtual CD_Country CD_Country { get; set; } = null!;
        public virtual ICollection<CD_TimeZone_Translations> CD_TimeZone_Translations { get; set; }
    }
}
