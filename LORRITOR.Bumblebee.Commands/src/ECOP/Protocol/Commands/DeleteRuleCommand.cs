/*
 * Builds the "RD" fragmented command that deletes the rule named by RuleId. It adds no arguments
 * of its own.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class DeleteRuleCommand : RulesCommand
    {
        protected internal DeleteRuleCommand()
        {
        }

        /// <summary>
        /// Takes total packets before current packet, but passes them to RulesCommand in that
        /// base's current-then-total order.
        /// </summary>
        protected internal DeleteRuleCommand(int panelId, Guid id, int protocolVersion, int retryNumber, int totalpackets, int currentPacket, int ruleId) : base(panelId, "RD", id, protocolVersion, retryNumber, currentPacket, totalpackets, ruleId)
        {
           
        }
    }
}
