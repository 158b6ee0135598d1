/*
 * Builds the ECOP command with code "ZS" that sends one packet of a scenario payload. The
 * arguments are the user id, packet number, packet count, length and payload text, in that order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Commands.ECOP;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class UpdateScenarioCommand : ECOPCommand
    {
        [NumberArgumentFormatter(1, 2, "{0:d2}", false)]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        /// <summary>
        /// Written as two hex digits, so packet 10 of 12 appears as "0A" here and "0C" in
        /// NumberOfPackets.
        /// </summary>
        [NumberHexArgumentFormatter(2, 2, "{0:X2}")]
        public int PacketNumber { get; set; }

        [NumberHexArgumentFormatter(3, 2, "{0:X2}")]
        public int NumberOfPackets { get; set; }

        /// <summary>
        /// Length is supplied by the caller and is not computed from Payload, so the two must be
        /// kept consistent when the command is built.
        /// </summary>
        [NumberHexArgumentFormatter(4, 2, "{0:X2}")]
        public int Length { get; set; }

        [DynamicStringArgumentFormatter(5, false)]
        public string Payload { get; set; }

        protected internal UpdateScenarioCommand()
        {
        }

        protected internal UpdateScenarioCommand(int panelId, int userId, int length, string payload, Guid id,
            int packetNumber, int numberOfPackets)
            : base(panelId, "ZS", id)
        {
            UserId = userId;
            Length = length;
            Payload = payload;
            PacketNumber = packetNumber;
            NumberOfPackets = numberOfPackets;
        }

        public override string ToString()
        {
            return $"Command: {this.CommandCode}";
        }
    }
}
