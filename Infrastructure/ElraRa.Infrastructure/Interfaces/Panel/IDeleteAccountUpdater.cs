/*
 * Performs an update keyed by an account string and returns nothing.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDeleteAccountUpdater
    {
        void Update(string account);
    }
}
