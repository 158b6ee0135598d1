/*
 * Entity row for one installer visit, linking a CpTbl row through iCpId, a reason through
 * iVisitReasonId and an installer, with an overall result flag and comments. Per-device results
 * hang off InstallerVisitsResultsTbl, which the constructor starts as an empty set so results can
 * be attached before the visit is saved.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class InstallerVisitsTbl
    {
        public InstallerVisitsTbl()
        {
            InstallerVisitsResultsTbl = new HashSet<InstallerVisitsResultsTbl>();
        }

        public int iInstallerVisitId { get; set; }
        public int iCpId { get; set; }
        public DateTime dVisitDateTime { get; set; }
        public int iVisitReasonId { get; set; }
        public int iInstallerId { get; set; }
        public bool bResultOk { get; set; }
        public string Comments { get; set; }

        public virtual CpTbl iCp { get; set; }
        public virtual InstallerVisitsReasonsTbl iVisitReason { get; set; }
        public virtual ICollection<InstallerVisitsResultsTbl> InstallerVisitsResultsTbl { get; set; }
    }
}
