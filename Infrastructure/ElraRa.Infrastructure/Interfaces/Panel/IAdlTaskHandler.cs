namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IAdlTaskHandler
    {
        bool UpdateRetry(int panelId);
    }
}
