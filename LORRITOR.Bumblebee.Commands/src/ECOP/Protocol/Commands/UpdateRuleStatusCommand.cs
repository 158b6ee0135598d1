/*
 * Builds the rules command with code "RU", which adds a status as its sixth argument on top of the
 * packet and rule fields handled by RulesCommand.
 */
using System;
using System.Globalization;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class UpdateRuleStatusCommand : RulesCommand
    {
        [HexEnumArgumentFormatter(6, 2, typeof(StatusRuleCodeType), "{0:X2}", NumberStyles.HexNumber, false)]
        public int Status { get; set; }

        protected internal UpdateRuleStatusCommand()
        {
        }

        /// <summary>
        /// The base call receives currentPacket before totalpackets, which is the reverse of this
        /// constructor's parameter order.
        /// </summary>
        protected internal UpdateRuleStatusCommand(int panelId, Guid id, int protocolVersion, int retryNumber,
            int totalpackets, int currentPacket, int ruleId, int status)
            : base(panelId, "RU", id, protocolVersion, retryNumber, currentPacket, totalpackets, ruleId)
        {
            Status = status;
        }
    }
}
