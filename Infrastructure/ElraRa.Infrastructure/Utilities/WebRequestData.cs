using System.Net;

namespace ElraRa.Infrastructure.Utilities
{
    public class WebRequestData : IWebRequest
    {
        public string Url { get; set; }
        public string Method { get; set; }
        public string ContentType { get; set; }
        public string Data { get; set; }
        public List<KeyValuePair<string, string>> Headers { get; } = new List<KeyValuePair<string, string>>();
        public SecurityProtocolType? SecurityProtocolTypeToUse { get; set; }
    }
}
