/*
 * A vendor's service package: the vendor and code identity it inherits, plus a numeric Id,
 * availability flags, ordering, control-panel codes and ware types, and default settings.
 */
using ElraRa.Infrastructure.Entites.ServicePackges;

namespace ElraRa.Infrastructure.ServicePackages;


public interface IVendorServicePackage : IVendorServicePackageIdentifier
{
    int Id { get; set; }
    bool EnabledForNewAccount { get; set; }
    bool SupportsAnalysis { get; set; }
    bool IsDefault { get; set; }
    int Order { get; set; }
    int[] ControlPanelServicePackageCodes { get; set; }
    ServicePackagePanelWareTypeDto[] ControlPanelWareTypes { get; set; }
    string EntityClassIdentifier { get; set; }
    IServicePackageDefaultSettings DefaultSettings { get; set; }
}
