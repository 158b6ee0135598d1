/*
 * Adds the certificate file path and its password to the shared port and enabled settings for the
 * HTTPS endpoint. ToString prints the base lines first and then the path, and it always prints a
 * fixed mask in place of the password so the real value is never written out.
 */
using Newtonsoft.Json;
using System.Text;

namespace TcpListenerService.HttpListener
{
    /// <summary>
    /// HTTPS Configuration Settings
    /// </summary>
    public class HttpsListenerServerInitParametersSslConfiguration : HttpListenerServerInitParametersConfigurationBase
    {
        [JsonProperty("certificatePath")]
        public string CertificatePath { get; set; }

        [JsonProperty("certificatePassword")]
        public string CertificatePassword { get; set; }

        public override string ToString()
        {
            var stb = new StringBuilder();
            stb.Append(base.ToString());
            stb.AppendLine($"CertificatePath: {CertificatePath}");
            stb.AppendLine($"CertificatePassword: {"******"}");
            return stb.ToString();
        }
    }
}
