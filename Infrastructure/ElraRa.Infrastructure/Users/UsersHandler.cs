/*
 * Passes user lookups for an account straight to the ADL user data access and adds no logic of its
 * own. Filters the caller omits arrive there as panel id 0 and null role and caregiver lists.
 */
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Users
{
    public class UsersHandler : IUsersHandler
    {
        private readonly IADLUserDataAccess _adlUserDataAccess;

        public UsersHandler(IADLUserDataAccess adlUserDataAccess)
        {
            _adlUserDataAccess = adlUserDataAccess;
        }

        public IList<IBaseAdlUser> GetUsersForAccount(string account, int panelId = 0, IEnumerable<AdlUserRolesEnum> roles = null, IEnumerable<CareGiverType> careGiverTypes = null)
        {
            return _adlUserDataAccess.GetUsersForAccount(account, panelId, roles, careGiverTypes);
        }
    }
}
