/*
 * Ties a device type id to a service package and to a control panel service package, with
 * navigation references to both packages.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class ServicePackageHardwares
    {
        public int Id { get; set; }
        public int DeviceTypeId { get; set; }
        public int ControlPanelServicePackageId { get; set; }
        public int ServicePackageId { get; set; }
    
        public virtual ControlPanelServicePackages ControlPanelServicePackage { get; set; }
        public virtual ServicePackages ServicePackage { get; set; }
    }
}
