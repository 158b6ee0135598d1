/*
 * Copies a WebException's status and, when an HTTP reply came, its status code and body text.
 */
using System.Net;

namespace ElraRa.Infrastructure.Exceptions.AdditionalData
{
    public static class WebExceptionExtensions
    {
        public static WebExceptionAdditionalData GetWebExceptionAdditionalData(this WebException webException)
        {
            var data = new WebExceptionAdditionalData { Status = webException.Status };
            // Without an HTTP reply, such as a null Response, StatusCode and AdditionalData stay
            // null.
            if (webException.Response is HttpWebResponse response)
            {
                data.StatusCode = response.StatusCode;
                // Disposing the reader at method end also closes the reply stream.
                using var reader = new StreamReader(response.GetResponseStream());
                data.AdditionalData = reader.ReadToEnd();
            }

            return data;
        }
    }
}
