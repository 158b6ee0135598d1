/*
 * Service package with an optional title and description, linked to the CpTbl rows that use it and
 * to its ServicePackageHardwares entries.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ControlPanelServicePackages
    {
        /// <summary>
        /// Both collections start empty rather than null.
        /// </summary>
        public ControlPanelServicePackages()
        {
            CpTbl = new HashSet<CpTbl>();
            ServicePackageHardwares = new HashSet<ServicePackageHardwares>();
        }

        public int Id { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }

        public virtual ICollection<CpTbl> CpTbl { get; set; }
        public virtual ICollection<ServicePackageHardwares> ServicePackageHardwares { get; set; }
    }
}
