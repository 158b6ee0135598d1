/*
 * Builds the ECOP command with code "VC" that carries a processor type, a CRC string and a CRC
 * length.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class VerifyCRCCommand : ECOPCommand
    {
        [EnumArgumentFormatter(1, 2, typeof(DeviceTypeProcessor), "{0:d2}", false)]
        public DeviceTypeProcessor Processor { get; set; }

        /// <summary>
        /// The CRC is passed through as a string and is not computed here.
        /// </summary>
        [StringArgumentFormatter(2, 8)]
        public string CRC { get; set; }


        /// <summary>
        /// Written as six decimal digits, so a length of 1234 becomes "001234".
        /// </summary>
        [NumberArgumentFormatter(3, 6, "{0:d6}", false)]
        public int CRCLength { get; set; }

        protected internal VerifyCRCCommand()
        {
        }

        protected internal VerifyCRCCommand(int panelId, Guid id, DeviceTypeProcessor processor, string crc, int length)
            : base(panelId, "VC", id)
        {
            Processor = processor;
            CRC = crc;
            CRCLength = length;
        }
    }
}
