/*
 * Extends the installation account with a settable install status and panel device type.
 */
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;

namespace BL.Maintenance.ADLAccounts;

public class InstallationAccountWithStatus : InstallationAccount, IInstallationAccountWithStatus
{
    public InstallStatus InstallationStatus { get; set; }
    
    public PanelDeviceTypes DeviceType { get; set; }
}
