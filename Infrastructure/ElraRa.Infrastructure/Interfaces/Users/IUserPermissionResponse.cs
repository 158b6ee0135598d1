/*
 * Empty marker interface for permission responses; it declares no members.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserPermissionResponse
    {
    }
}
