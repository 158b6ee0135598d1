/*
 * Builds the "PF" command that configures FTP access on the panel. It sends an address-type flag,
 * the server address, a hex port, and the username and password. The constructor stores the raw
 * strings. Each string getter pads its value to a fixed width, and the address-type flag is
 * computed on every read from the stored address.
 */
using System;
using System.Net;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Maintenance
{
    [Serializable]
    public class SelrizaFtpConfigure : TordaNixCommand
    {
        private string _address;
        private string _username;
        private string _password;

        protected internal SelrizaFtpConfigure(string accessCode, string address, int port, string username, string password) : base(accessCode)
        {
            Address = address;
            Port = port;
            Username = username;
            Password = password;
        }

        public override string CommandCode { get { return "PF"; } }

        [NumberArgumentFormatter(1, 1, "{0:d1}")]
        [EnumValueValidator(typeof(AddressType))]
        public int AddressType
        {
            get
            {
                // The padded Address is trimmed before parsing so that the trailing spaces added
                // by its getter do not defeat the IP check. A literal IPv4 or IPv6 address yields
                // 1, and a host name yields 0.
                return IPAddress.TryParse(String.IsNullOrEmpty(Address) ? Address : Address.Trim(), out _)
                    ? 1 : 0;
            }
        }

        /// <summary>
        /// PadRight fills the address to 43 characters. A longer value is returned unchanged rather
        /// than cut.
        /// </summary>
        [StringArgumentFormatter(2, 43)]
        public string Address { get { return _address.PadRight(43); } set { _address = value; } }

        /// <summary>
        /// X4 writes the port as four uppercase hex digits, so 21 becomes 0015 and 8080 becomes
        /// 1F90.
        /// </summary>
        [NumberHexArgumentFormatter(3, 4, "{0:X4}")]
        public int Port { get; set; }

        /// <summary>
        /// The username and password are each right-padded to 12 characters. PadRight does not
        /// truncate longer values.
        /// </summary>
        [StringArgumentFormatter(4, 12)]
        public string Username { get { return _username.PadRight(12); } set { _username = value; } }

        [StringArgumentFormatter(5, 12)]
        public string Password { get { return _password.PadRight(12); } set { _password = value; } }
    }
}
