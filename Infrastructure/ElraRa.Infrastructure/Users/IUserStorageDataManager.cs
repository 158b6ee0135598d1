namespace ElraRa.Infrastructure.Users
{
    public interface IUserStorageDataManager
    {
    }
}
