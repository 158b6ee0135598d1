/*
 * Provides user-management data access through a stub operation that reports success without
 * reading or writing anything.
 */
using ElraRa.Infrastructure.Devices;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess
{
    public class UserManagementDataAccess : IUserManagementDataAccess
    {
        /// <summary>
        /// Static, so one logger tagged with this class and its logical unit serves every instance.
        /// </summary>
        private static readonly Logger Logger = new Logger(typeof(UserManagementDataAccess), ElraRaLogicalUnit.UserManagementDataAccess);

        /// <summary>
        /// Always returns true without touching any data.
        /// </summary>
        public static bool AddNewCat()
        {
            return true;
        }
    }
}
