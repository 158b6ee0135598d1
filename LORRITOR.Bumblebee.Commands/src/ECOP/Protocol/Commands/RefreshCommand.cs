/*
 * Builds the "R0" refresh command for one user. ToString shows the user id.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class RefreshCommand : ECOPCommand
    {
        /// <summary>
        /// This user id is written in hex, so user 26 becomes "1A" and user 10 becomes "0A".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:X2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        protected internal RefreshCommand()
        {
        }

        protected internal RefreshCommand(int panelId, Guid id, int userId)
            : base(panelId, "R0", id)
        {
            UserId = userId;
        }

        public override string ToString()
        {
            return $"UserId: {UserId}";
        }
    }
}
