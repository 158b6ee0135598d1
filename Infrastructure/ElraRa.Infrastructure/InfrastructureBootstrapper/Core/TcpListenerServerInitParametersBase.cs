using Newtonsoft.Json;

namespace ElraRa.Infrastructure.InfrastructureBootstrapper.Core
{
    /// <summary>
    /// The minimal configuration of a TCP listener section: the "port" and "enabled" JSON keys.
    /// </summary>
    public class TcpListenerServerInitParametersBase
    {
        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        public override string ToString()
        {
            return $"Port: {Port}{Environment.NewLine}Enabled: {Enabled}{Environment.NewLine}";
        }
    }
}
