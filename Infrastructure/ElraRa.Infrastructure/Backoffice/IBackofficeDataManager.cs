namespace ElraRa.Infrastructure.Backoffice
{
    public interface IBackofficeDataManager
    {
    }
}
