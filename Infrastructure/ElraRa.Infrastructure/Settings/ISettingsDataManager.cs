namespace ElraRa.Infrastructure.Settings
{
    public interface ISettingsDataManager
    {
    }
}
