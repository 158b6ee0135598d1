/*
 * Builds the "PX" command, which asks for a file download. It carries a two-character device type,
 * a file path that the getter pads with spaces to 70 characters, and a batch identifier.
 */
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance
{
    [System.Serializable]
    public class EhcpFtpDownload : TordaNixCommand
    {
        protected internal EhcpFtpDownload(string accessCode, string deviceType, string filePath, int batchIdentifier)
            : base(accessCode)
        {
            DeviceType = deviceType;
            FilePath = filePath;
            BatchIdentifier = batchIdentifier;
        }

        public override string CommandCode { get { return "PX"; } }

        /// <summary>
        /// Unlike FilePath, the device type is not padded by its getter.
        /// </summary>
        [DataMember]
        [StringArgumentFormatter(Position = 1, Length = 2)]
        public string DeviceType { get; set; }

        private string _filePath;
        [StringArgumentFormatter(Position = 2, Length = 70)]
        public string FilePath { get { return _filePath.PadRight(70); } set { _filePath = value; } }

        /// <summary>
        /// The batch identifier is written as eight uppercase hex digits, so 4096 becomes 00001000.
        /// </summary>
        [NumberHexArgumentFormatter(Position = 3, Length = 8, Format = "{0:X8}")]
        public int BatchIdentifier { get; set; }
    }
}
