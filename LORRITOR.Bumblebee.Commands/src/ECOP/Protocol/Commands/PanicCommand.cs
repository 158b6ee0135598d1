/*
 * Builds the "K4" panic command for one user. ToString shows only the user id.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class PanicCommand : ECOPCommand
    {
        /// <summary>
        /// Written as two zero-padded digits, and the Range attribute allows 1 to 32, so user 9
        /// becomes "09".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        protected internal PanicCommand()
        {
        }

        protected internal PanicCommand(int panelId, Guid id, int userId)
            : base(panelId, "K4", id)
        {
            UserId = userId;
        }

        public override string ToString()
        {
            return $"UserId: {UserId}";
        }
    }
}
