using System.Net;
using System.Text;

namespace ElraRa.Infrastructure.Utilities
{
    /// <summary>
    /// Sends a request and returns the reply's body. It uses HttpWebRequest (HttpClient underneath), so a failure
    /// status arrives as the WebException with the HttpWebResponse (status and body) that the callers read.
    /// </summary>
    public class WebRequestDispatcher : IWebRequestDispatcher
    {
        public string SendWebRequest(IWebRequest webRequest)
        {
            if (webRequest.SecurityProtocolTypeToUse.HasValue)
            {
                ServicePointManager.SecurityProtocol = webRequest.SecurityProtocolTypeToUse.Value;
            }

            var request = (HttpWebRequest)WebRequest.Create(webRequest.Url);
            request.Method = webRequest.Method;
            request.ContentType = webRequest.ContentType;
            foreach (var header in webRequest.Headers)
            {
                request.Headers[header.Key] = header.Value;
            }

            if (!string.IsNullOrEmpty(webRequest.Data))
            {
                using var requestStream = request.GetRequestStream();
                requestStream.Write(Encoding.UTF8.GetBytes(webRequest.Data));
            }

            using var response = request.GetResponse();
            using var reader = new StreamReader(response.GetResponseStream());
            return reader.ReadToEnd();
        }
    }
}
