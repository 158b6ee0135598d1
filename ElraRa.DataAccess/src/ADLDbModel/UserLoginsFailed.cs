/*
 * Logs a failed login by user name and time, with the response code, request text, IP address,
 * device metadata and additional data, keyed by a Guid.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class UserLoginsFailed
    {
        public System.Guid Id { get; set; }
        public string UserName { get; set; }
        public System.DateTime LoginTime { get; set; }
        public string ResponseCode { get; set; }
        public string Request { get; set; }
        public string IpAddress { get; set; }
        public string DeviceMetaData { get; set; }
        public string AdditionalData { get; set; }
    }
}
