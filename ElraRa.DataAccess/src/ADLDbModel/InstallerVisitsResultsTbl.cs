/*
 * Entity row recording one device check in an installer visit, with an ok flag and iRFLvl and
 * iBatteryLvl readings, tied to its visit through iInstallerVisitId.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class InstallerVisitsResultsTbl
    {
        public int iVisitResultsId { get; set; }
        public int iInstallerVisitId { get; set; }
        public int iDevId { get; set; }
        public bool bIsOk { get; set; }
        public int iRFLvl { get; set; }
        public int iBatteryLvl { get; set; }

        public virtual InstallerVisitsTbl iInstallerVisit { get; set; }
    }
}
