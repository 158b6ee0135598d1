/*
 * Resident contract: a nullable panel service package plus a service package code string.
 */
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IResidentAdlUser : IBaseAdlUser
    {
        PanelServicePackages? PanelServicePackage { get; set; }
        string ServicePackageCode { get; set; }
    }
}
