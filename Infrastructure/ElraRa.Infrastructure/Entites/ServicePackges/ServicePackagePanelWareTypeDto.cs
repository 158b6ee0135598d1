/*
 * Pairs a panel service package with a panel device type.
 */
using ElraRa.Infrastructure.Enums;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Entites.ServicePackges;


public class ServicePackagePanelWareTypeDto
{
    public PanelServicePackages PanelServicePackage { get; set; }

    public PanelDeviceTypes PanelDeviceType { get; set; }
}
