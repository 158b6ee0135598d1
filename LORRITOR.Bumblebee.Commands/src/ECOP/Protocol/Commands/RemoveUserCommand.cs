/*
 * Builds the "74" command that removes a user under a master id. ToString shows both ids.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class RemoveUserCommand : ECOPCommand
    {
        /// <summary>
        /// Written as two zero-padded digits, and RangeIntegerValidator limits it to 1 to 32, so
        /// master 3 becomes "03".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [RangeIntegerValidator(1, 32)]
        public int MasterId { get; set; }

        /// <summary>
        /// Declared at position 2, so it follows the master id in the output.
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(1, 32)]
        public int UserId { get; set; }

        protected internal RemoveUserCommand()
        {
        }

        protected internal RemoveUserCommand(int panelId, Guid id, int masterId, int userId)
            : base(panelId, "74", id)
        {
            MasterId = masterId;
            UserId = userId;
        }

        public override string ToString()
        {
            return $"MasterId: {MasterId}, UserId: {UserId}";
        }
    }
}
