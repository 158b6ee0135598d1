/*
 * Abstract base for fragmented rule commands that name a rule by number. It adds RuleId on top of
 * the fragment header, written as two hex digits, so rule 26 becomes "1A".
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public abstract class RulesCommand : BaseFragmentCommand
    {
        [NumberHexArgumentFormatter(6, 2, "{0:X2}")]
        public int RuleId { get; set; }


        protected internal RulesCommand()
        {
        }

        protected internal RulesCommand(int panelId, string commandCode, Guid id, int protocolVersion, int retryNumber, int currentPacket, int totalpackets ,int ruleId)
            : base(panelId, commandCode, id, protocolVersion, retryNumber, currentPacket, totalpackets)
        {
            RuleId = ruleId;
        }
    }
}
