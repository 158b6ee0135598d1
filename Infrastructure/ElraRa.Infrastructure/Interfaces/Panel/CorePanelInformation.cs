/*
 * Identifies a panel by account, along with its device type and service package.
 */
using ElraRa.Infrastructure.Enums;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class CorePanelInformation : ICorePanelInformation
    {
        public string Account { get; set; }
        public PanelDeviceTypes DeviceType { get; set; }
        public PanelServicePackages PanelServicePackage { get; set; }
    }
}
