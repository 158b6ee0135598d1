/*
 * Holds what is recorded for one login API call: the user name, the response code, the raw request
 * text, the caller's IP address, device metadata and any additional data.
 */
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Interfaces.Credentials.Login
{
    public class LoginApiLoggingDataDto
    {
        public string UserName { get; set; }
        public ResponseCode ResponseCode { get; set; }
        public string Request { get; set; }
        public string IpAddress { get; set; }
        public string DeviceMetaData { get; set; }
        public string AdditionalData { get; set; }
    }
}
