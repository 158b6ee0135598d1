using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>A user with the resident role (security level 3).</summary>
    public class ResidentAdlUser : BaseAdlUser, IResidentAdlUser
    {
        public override AdlUserRolesEnum Role => AdlUserRolesEnum.Resident;
        public PanelServicePackages? PanelServicePackage { get; set; }
        public string ServicePackageCode { get; set; }
    }
}
