namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// The codes of a panel service package and the communication service provider each belongs to.
    /// </summary>
    public class ControlPanelServicePackageCodes
    {
        public int ControlPanelServicePackageCodeId { get; set; }
        public int CommunicationServiceProvider { get; set; }
    }
}
