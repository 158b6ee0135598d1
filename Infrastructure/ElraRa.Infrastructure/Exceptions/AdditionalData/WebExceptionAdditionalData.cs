using System.Net;

namespace ElraRa.Infrastructure.Exceptions.AdditionalData
{
    /// <summary>What a failed web call left: its status, the HTTP status (when a reply came) and the reply's body.</summary>
    public class WebExceptionAdditionalData
    {
        public WebExceptionStatus Status { get; set; }
        public HttpStatusCode? StatusCode { get; set; }
        public string AdditionalData { get; set; }
    }
}
