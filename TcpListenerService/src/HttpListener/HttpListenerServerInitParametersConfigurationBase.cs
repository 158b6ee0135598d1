/*
 * Holds the port and the on/off switch shared by the HTTP and HTTPS sections, and the HTTPS
 * section extends it. ToString emits one "Name: value" line per property, e.g. "Port: 8080" then
 * "Enabled: True".
 */
using Newtonsoft.Json;

namespace TcpListenerService.HttpListener
{
    /// <summary>
    /// The minimal configuration for HTTP/HTTPS servers 
    /// </summary>
    public class HttpListenerServerInitParametersConfigurationBase
    {
        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        public override string ToString()
        {
            var stb = new System.Text.StringBuilder();
            stb.AppendLine($"Port: {Port}");
            stb.AppendLine($"Enabled: {Enabled}");
            return stb.ToString();
        }
    }
}
