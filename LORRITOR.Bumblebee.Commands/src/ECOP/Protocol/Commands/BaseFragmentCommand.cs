/*
 * Abstract base for commands sent as numbered fragments. It adds package length, protocol version,
 * retry number, total packets and current packet as arguments 3 to 7, and subclasses continue from
 * argument 8. ToPanelMessage sets the package length before the message is rendered.
 */
using System;
using System.Text;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public abstract class BaseFragmentCommand : ECOPCommand
    {

        /// <summary>
        /// Written only by ToPanelMessage; the constructor starts it at 0.
        /// </summary>
        [NumberHexArgumentFormatter(3, 2, "{0:X2}")]
        public int CurrentPackageLen { get; set; }

        /// <summary>
        /// Version of the Protocol.
        /// </summary>
        [NumberArgumentFormatter(4, 4, "{0:X4}")]
        [Range(0, 9999)]
        public int ProtocolVersion { get; set; }

        /// <summary>
        /// Retry Number for Hub re-send purposes.
        /// </summary>
        [NumberHexArgumentFormatter(5, 2, "{0:X2}")]
        public int RetryNumber { get; set; }

        /// <summary>
        /// Total packets on the stream.
        /// </summary>
        [NumberHexArgumentFormatter(6, 2, "{0:X2}")]
        public int TotalPackets { get; set; }

        /// <summary>
        /// Current package.
        /// </summary>
        [NumberHexArgumentFormatter(7, 2, "{0:X2}")]
        public int CurrentPacket { get; set; }

        /// <summary>
        /// Default constructor for serialization.
        /// </summary>
        protected internal BaseFragmentCommand()
        {
        }

        /// <summary>
        /// Takes current packet before total packets, although TotalPackets is argument 6 and
        /// CurrentPacket is argument 7 in the message.
        /// </summary>
        public BaseFragmentCommand(int panelId, string commandType, Guid id, int protocolVersion, int retryNumber, int currentPacket, int totalPackets) : base(panelId, commandType, id)
        {
           
            TotalPackets = totalPackets;
            CurrentPacket = currentPacket;
            RetryNumber = retryNumber;
            ProtocolVersion = protocolVersion;
            CurrentPackageLen = 0;
        }

        public override string ToPanelMessage()
        {
            StringBuilder astStringBuilder = new StringBuilder();
            astStringBuilder.Append(BodyToEcopn());
            // The body is rendered once only to measure it, and its length less 26 is stored. For
            // example, a 40-character body gives 14, sent as "0E".
            CurrentPackageLen = astStringBuilder.Length - 26;
            // The message is rendered again only after the length is set, so argument 3 carries
            // the measured value. Doing these steps in the other order would send the old length.
            return base.ToEcopn();
        }
    }
}
