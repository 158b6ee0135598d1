using System.Net;

namespace ElraRa.Infrastructure.Utilities
{
    public interface IWebRequest
    {
        string Url { get; set; }
        string Method { get; set; }
        string ContentType { get; set; }
        string Data { get; set; }
        List<KeyValuePair<string, string>> Headers { get; }
        SecurityProtocolType? SecurityProtocolTypeToUse { get; set; }
    }
}
