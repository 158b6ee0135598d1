namespace ElraRa.Infrastructure.Panels
{
    public interface IPanelsDataManager
    {
    }
}
