using Newtonsoft.Json;
using ElraRa.Infrastructure.InfrastructureBootstrapper.Core;

namespace TcpListenerService
{
    /// <summary>
    /// TLS listener settings: the base's port and enabled, and the certificate file relative to the service root.
    /// </summary>
    public class TcpListenerServerInitParametersSslConfiguration : TcpListenerServerInitParametersBase
    {
        [JsonProperty("certificatePath")]
        public string CertificatePath { get; set; }

        [JsonProperty("certificatePassword")]
        public string CertificatePassword { get; set; }

        public override string ToString()
        {
            return $"{base.ToString()}CertificatePath: {CertificatePath}{Environment.NewLine}CertificatePassword: ******{Environment.NewLine}";
        }
    }
}
