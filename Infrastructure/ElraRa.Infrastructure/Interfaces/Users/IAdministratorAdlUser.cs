/*
 * Administrator contract; it adds nothing to the password-bearing non-resident user.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IAdministratorAdlUser : INonResidentAdlUser
    {
    }
}
