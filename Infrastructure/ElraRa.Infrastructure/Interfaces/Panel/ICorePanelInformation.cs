/*
 * Minimal identity of a panel: its account string, its device type and its service package, the
 * last an enum from an external core model namespace.
 */
using ElraRa.Infrastructure.Enums;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface ICorePanelInformation
    {
        string Account { get; set; }
        PanelDeviceTypes DeviceType { get; set; }
        PanelServicePackages PanelServicePackage { get; set; }
    }
}
