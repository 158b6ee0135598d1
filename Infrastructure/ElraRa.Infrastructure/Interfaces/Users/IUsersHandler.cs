/*
 * Lists the users of an account; the panel id defaults to 0, and the roles and caregiver types
 * default to null.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUsersHandler
    {
        IList<IBaseAdlUser> GetUsersForAccount(string account, int panelId = 0, IEnumerable<AdlUserRolesEnum> roles = null, IEnumerable<CareGiverType> careGiverTypes = null);
    }
}
