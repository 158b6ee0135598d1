/*
 * Country lookup with a name and a code, owning the CD_TimeZone rows whose CountryId points to it.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class CD_Country
    {
        public CD_Country()
        {
            CD_TimeZone = new HashSet<CD_TimeZone>();
        }

        public int Id { get; set; }
        public string Name { get; set; } = null!;
        public string Code { get; set; } = null!;

        public virtual ICollection<CD_TimeZone> CD_TimeZone { get; set; }
    }
}
