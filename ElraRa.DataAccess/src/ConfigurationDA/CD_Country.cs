/*
 * Country row with an id, a name and a code, plus the time zones whose CountryId points back to
 * it.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class CD_Country
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Code { get; set; }

    public virtual ICollection<CD_TimeZone> CD_TimeZone { get; set; } = new HashSet<CD_TimeZone>();
}
