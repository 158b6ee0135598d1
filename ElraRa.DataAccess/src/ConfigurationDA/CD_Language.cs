/*
 * Language row keyed by a byte code, with English and local names, a culture name, an enabled flag
 * and the time zone names translated into it.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class CD_Language
{
    public byte LanguageCode { get; set; }

    public string LanguageNameEnglish { get; set; }

    public string LanguageNameLocal { get; set; }

    public string CultureName { get; set; }

    public bool IsEnabled { get; set; }

    public virtual ICollection<CD_TimeZone_Translations> CD_TimeZone_Translations { get; set; } = new HashSet<CD_TimeZone_Translations>();
}
