/*
 * Time zone row with Olson and Windows identifiers, the Windows display name, an enabled flag and
 * its country, plus one translated name per language.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class CD_TimeZone
{
    public int Id { get; set; }

    public string OlsonId { get; set; }

    public string WindowsId { get; set; }

    public string WindowsDisplayName { get; set; }

    public int CountryId { get; set; }

    public bool IsEnabled { get; set; }

    public virtual ICollection<CD_TimeZone_Translations> CD_TimeZone_Translations { get; set; } = new HashSet<CD_TimeZone_Translations>();
    
    public virtual CD_Country CD_Country { get; set; }
}
