/*
 * Parses the HTTP listener JSON into optional "http" and "https" sections. A section missing from
 * the JSON stays null, which is why callers test each one for null before reading Enabled.
 */
using Newtonsoft.Json;

namespace TcpListenerService.HttpListener
{
    public class HttpListenerServerInitParameters
    {
        private HttpListenerServerInitParameters() { }

        /// <summary>
        /// Json.NET can use the private parameterless constructor here because it falls back to a
        /// non-public default constructor when there is no public one.
        /// </summary>
        public static HttpListenerServerInitParameters LoadFromJsonString(string configuration)
        {
            var result = JsonConvert.DeserializeObject<HttpListenerServerInitParameters>(configuration);
            return result;
        }

        [JsonProperty("http")]
        public HttpListenerServerInitParametersConfigurationBase Http { get; set; }

        [JsonProperty("https")]
        public HttpsListenerServerInitParametersSslConfiguration Https { get; set; }
    }
}
