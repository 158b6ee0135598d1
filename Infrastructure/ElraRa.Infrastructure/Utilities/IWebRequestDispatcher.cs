namespace ElraRa.Infrastructure.Utilities
{
    public interface IWebRequestDispatcher
    {
        string SendWebRequest(IWebRequest webRequest);
    }
}
