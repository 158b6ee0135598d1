namespace ElraRa.Infrastructure.Interfaces.EventUploader
{
    public interface IPanelCacheDataAccess
    {
    }
}
