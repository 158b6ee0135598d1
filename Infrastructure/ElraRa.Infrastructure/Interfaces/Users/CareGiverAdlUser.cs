namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>A user with the caregiver role (security level 2).</summary>
    public class CareGiverAdlUser : NonResidentAdlUser, ICareGiverAdlUser
    {
        public override AdlUserRolesEnum Role => AdlUserRolesEnum.Careprovider;
        public CareGiverType CareGiverType { get; set; }
        public bool MobileViewOnDesktop { get; set; }
    }
}
