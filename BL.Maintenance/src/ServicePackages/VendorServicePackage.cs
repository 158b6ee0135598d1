/*
 * Plain data holder that adds settable flags, ordering, panel codes and default settings on top of
 * its base identifier type and the package interface.
 */
using ElraRa.Infrastructure.Entites.ServicePackges;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages;

public class VendorServicePackage : VendorServicePackageIdentifier, IVendorServicePackage
{
    public int Id {get;set;}
    public bool EnabledForNewAccount {get;set;}
    public bool SupportsAnalysis {get;set;}
    public bool IsDefault {get;set;}
    public int Order {get;set;}
    /// <summary>
    /// No initializers, so both arrays and DefaultSettings stay null until a caller assigns them.
    /// </summary>
    public int[] ControlPanelServicePackageCodes {get;set;}
    public ServicePackagePanelWareTypeDto[] ControlPanelWareTypes {get;set;}
    public string EntityClassIdentifier {get;set;}
    public IServicePackageDefaultSettings DefaultSettings {get;set;}
}
