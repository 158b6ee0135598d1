/*
 * Describes the SMPP connection settings that Newtonsoft.Json deserializes from the
 * smppconfig.json text. The camelCase names in JsonProperty are the keys expected in that file.
 * The connection mode and the SSL protocols are fixed in code and ignored by the JSON.
 */
using System.Security.Authentication;
using Inetlab.SMPP.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BL.Smpp {
    public class SmppSmsSenderConfiguration {
        /// <summary>
        /// SenderName starts out empty, so a JSON text that omits senderName leaves it as an empty
        /// string rather than null.
        /// </summary>
        private SmppSmsSenderConfiguration() {
            SenderName = string.Empty;
        }

       
        /// <summary>
        /// Bind always uses this Transmitter mode, and the JSON cannot change it.
        /// </summary>
        [JsonIgnore]
        public ConnectionMode ConnectionMode => ConnectionMode.Transmitter;

        [JsonProperty("hostName")]
        public string HostName { get; set; }

        [JsonProperty("port")]
        public int Port { get; set; }

        [JsonProperty("userName")]
        public string UserName { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("senderName")]
        public string SenderName { get; set; }

        /// <summary>
        /// StringEnumConverter lets ton, npi and coding be written in the JSON as enum member
        /// names.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("ton")]
        public AddressTON Ton { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("npi")]
        public AddressNPI Npi { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("coding")]
        public DataCodings Coding { get; set; }

        [JsonProperty("connectionRecovery")]
        public bool ConnectionRecovery { get; set; }

        [JsonProperty("connectionRecoveryDelay")]
        public int ConnectionRecoveryDelay { get; set; }

        [JsonIgnore]
        public SslProtocols EnabledSslProtocols => SslProtocols.None;

        public static SmppSmsSenderConfiguration LoadFromJsonString(string configuration) => JsonConvert.DeserializeObject<SmppSmsSenderConfiguration>(configuration);
    }
}
