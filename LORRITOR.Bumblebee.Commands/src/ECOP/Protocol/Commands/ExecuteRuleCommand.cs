/*
 * Builds the "RE" fragmented command that runs the rule named by RuleId with the given action
 * code.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using System.Globalization;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ExecuteRuleCommand : RulesCommand
    {
        /// <summary>
        /// The action code is stored as an int but rendered through the RuleActionCodeType enum
        /// formatter as two hex digits.
        /// </summary>
        [HexEnumArgumentFormatter(6, 2, typeof(RuleActionCodeType), "{0:X2}", NumberStyles.HexNumber)]
        public int ActionCode { get; set; }

        protected internal ExecuteRuleCommand()
        {
        }

        protected internal ExecuteRuleCommand(int panelId, Guid id, int protocolVersion, int retryNumber, int totalpackets, int currentPacket, int ruleId, int actionCode) : base(panelId, "RE", id, protocolVersion, retryNumber, currentPacket, totalpackets, ruleId)
        {
            ActionCode = actionCode;
        }
    }
}
