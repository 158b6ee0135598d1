/*
 * Builds the "PX" command that tells the panel to fetch a file over FTP. It carries a
 * two-character device type, a file path padded to 70 characters and an eight-digit hex batch
 * identifier. The constructor copies its arguments into these properties, and they are read back
 * when the message is built.
 */
using System;
using System.Runtime.Serialization;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Maintenance
{
    [Serializable]
    public class SelrizaFtpDownload : TordaNixCommand
    {
        private string _filePath;

        protected internal SelrizaFtpDownload(string accessCode, string deviceType, string filePath, int batchIdentifier) : base(accessCode)
        {
            DeviceType = deviceType;
            FilePath = filePath;
            BatchIdentifier = batchIdentifier;
        }

        public override string CommandCode { get { return "PX"; } }

        [DataMember]
        [StringArgumentFormatter(1, 2)]
        public string DeviceType { get; set; }

        /// <summary>
        /// Padded to 70 characters with trailing spaces. Longer paths are not shortened.
        /// </summary>
        [StringArgumentFormatter(2, 70)]
        public string FilePath { get { return _filePath.PadRight(70); } set { _filePath = value; } }

        /// <summary>
        /// X8 gives eight uppercase hex digits: 255 becomes 000000FF, and a negative value such as
        /// -1 is written in two's complement as FFFFFFFF.
        /// </summary>
        [NumberHexArgumentFormatter(3, 8, "{0:X8}")]
        public int BatchIdentifier { get; set; }
    }
}
