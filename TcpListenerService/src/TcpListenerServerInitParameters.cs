/*
 * Reads the listener's JSON into a plain "tcp" section and an "ssl" section with certificate
 * settings. A key missing from the text leaves its property null.
 */
using Newtonsoft.Json;
using ElraRa.Infrastructure.InfrastructureBootstrapper.Core;

namespace TcpListenerService
{
    /// <summary>
    /// Root of the TCP listener JSON, holding optional "tcp" and "ssl" sections.
    /// </summary>
    public class TcpListenerServerInitParameters
    {
        private TcpListenerServerInitParameters() { }

        public static TcpListenerServerInitParameters LoadFromJsonString(string configuration)
        {
            // Json.NET falls back to the private parameterless constructor, so only this method
            // creates instances.
            return JsonConvert.DeserializeObject<TcpListenerServerInitParameters>(configuration);
        }

        [JsonProperty("tcp")]
        public TcpListenerServerInitParametersBase Tcp { get; set; }

        [JsonProperty("ssl")]
        public TcpListenerServerInitParametersSslConfiguration Ssl { get; set; }
    }
}
