/*
 * Builds the "RM" fragmented command that sends a modified rule definition. It has the same shape
 * as AddRuleCommand, with the payload as argument 8.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ModifyRuleCommand : BaseFragmentCommand
    {        

        [DynamicStringArgumentFormatter(8)]
        public string Payload { get; set; }

        protected internal ModifyRuleCommand()
        {
        }

        protected internal ModifyRuleCommand(int panelId, Guid id, int protocolVersion, int retryNumber, int currentPacket, int totalPackets, string payload)
            : base(panelId, "RM", id, protocolVersion, retryNumber, currentPacket, totalPackets)
        {
            Payload = payload;
        }

        public override string ToString()
        {
            return string.Format("");
        }
    }
}
