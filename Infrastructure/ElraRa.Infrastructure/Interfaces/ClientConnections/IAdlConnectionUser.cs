/*
 * Empty contract with no members.
 */
namespace ElraRa.Infrastructure.Interfaces.ClientConnections
{
    public interface IAdlConnectionUser
    {
    }
}
