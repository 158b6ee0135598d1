/*
 * Saves and reads a string value per user and application, optionally scoped to a panel.
 */
namespace ElraRa.Infrastructure.Users
{
    public interface IUserStorageDataManager
    {
        bool SaveData(int userId, string applicationId, int? panelId, string value);
        string GetData(int userId, string applicationId, int? panelId);
    }
}
