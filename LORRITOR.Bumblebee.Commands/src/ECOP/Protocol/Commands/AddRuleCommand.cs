/*
 * Sends a rule definition to the panel as fragmented command "RA". The rule text goes in Payload,
 * after the fragment header fields that BaseFragmentCommand defines.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;



namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddRuleCommand : BaseFragmentCommand
    {
        /// <summary>
        /// Payload is argument 8 and uses a dynamic-length string formatter, so its size is not
        /// fixed like the header fields. BaseFragmentCommand.ToPanelMessage measures the rendered
        /// body before sending.
        /// </summary>
        [DynamicStringArgumentFormatter(8)]
        public string Payload { get; set; }

        protected internal AddRuleCommand()
        {
        }

        protected internal AddRuleCommand(int panelId, Guid id, int protocolVersion, int retryNumber, int currentPacket, int totalPackets, string payload)
            : base(panelId, "RA", id, protocolVersion,retryNumber, currentPacket, totalPackets)
        {
            Payload = payload;
        }

        public override string ToString()
        {
            return string.Format("");
        }
    }
}
