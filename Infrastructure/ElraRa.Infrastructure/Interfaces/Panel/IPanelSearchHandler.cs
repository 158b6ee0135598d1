namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelSearchHandler
    {
    }
}
