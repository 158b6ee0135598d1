/*
 * Builds the "PF" command, which carries FTP server settings: address type, address, port,
 * username and password. The address type is worked out from the address. The string getters pad
 * with spaces to their fixed widths, so the formatter always gets full-width values.
 */
using System.Net;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance
{
    [System.Serializable]
    public class EhcpFtpConfigure : TordaNixCommand
    {
        protected internal EhcpFtpConfigure(string accessCode, string address, int port, string username, string password)
            : base(accessCode)
        {
            Address = address;
            Port = port;
            Username = username;
            Password = password;
        }

        public override string CommandCode { get { return "PF"; } }

        /// <summary>
        /// Reads Address, which is already padded to 43 characters, and trims it before parsing. An
        /// address that parses as an IP address gives IpAddress, and anything else gives
        /// NetworkName.
        /// </summary>
        [NumberArgumentFormatter(Position = 1, Length = 1, Format = "{0:d1}", IsHex = false)]
        [EnumValueValidator(typeof(AddressType))]
        public int AddressType { get { return IPAddress.TryParse(string.IsNullOrEmpty(Address) ? Address : Address.Trim(), out var _) ? (int)global::LORRITOR.Bumblebee.Common.Types.AddressType.IpAddress : (int)global::LORRITOR.Bumblebee.Common.Types.AddressType.NetworkName; } }

        private string _address;
        [StringArgumentFormatter(Position = 2, Length = 43)]
        public string Address { get { return _address.PadRight(43); } set { _address = value; } }

        /// <summary>
        /// The port is written as four uppercase hex digits, so 21 becomes 0015.
        /// </summary>
        [NumberHexArgumentFormatter(Position = 3, Length = 4, Format = "{0:X4}")]
        public int Port { get; set; }

        private string _username;
        [StringArgumentFormatter(Position = 4, Length = 12)]
        public string Username { get { return _username.PadRight(12); } set { _username = value; } }

        private string _password;
        [StringArgumentFormatter(Position = 5, Length = 12)]
        public string Password { get { return _password.PadRight(12); } set { _password = value; } }
    }
}
