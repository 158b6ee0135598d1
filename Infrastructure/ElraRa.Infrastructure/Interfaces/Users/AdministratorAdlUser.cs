namespace ElraRa.Infrastructure.Interfaces.Users
{
    /// <summary>A user with the administrator role (security level 1).</summary>
    public class AdministratorAdlUser : NonResidentAdlUser, IAdministratorAdlUser
    {
        public override AdlUserRolesEnum Role => AdlUserRolesEnum.Administrator;
    }
}
