/*
 * An installation account that also carries its installation status.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Entites.Account
{
    public interface IInstallationAccountWithStatus : IInstallationAccount
    {
        InstallStatus InstallationStatus { get; set; }
    }
}
