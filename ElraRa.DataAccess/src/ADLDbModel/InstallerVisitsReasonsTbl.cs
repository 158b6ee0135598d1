/*
 * Entity row for a visit reason with two description strings, sVisitReasonDescEn and
 * sVisitReasonDescHe; the constructor starts InstallerVisitsTbl as an empty set so visits can be
 * attached at once.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class InstallerVisitsReasonsTbl
    {
        public InstallerVisitsReasonsTbl()
        {
            InstallerVisitsTbl = new HashSet<InstallerVisitsTbl>();
        }

        public int iVisitReasonId { get; set; }
        public string sVisitReasonDescEn { get; set; }
        public string sVisitReasonDescHe { get; set; }

        public virtual ICollection<InstallerVisitsTbl> InstallerVisitsTbl { get; set; }
    }
}
