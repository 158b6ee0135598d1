/*
 * A contract for user management data access that declares no members.
 */
namespace ElraRa.Infrastructure.Devices
{
    public interface IUserManagementDataAccess
    {
    }
}
