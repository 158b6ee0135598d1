/*
 * Builds the ECOP command with code "91" that carries one user id, written as two decimal digits.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class StopSirenCommand : ECOPCommand
    {
        /// <summary>
        /// The Range attribute declares 1 to 32, and "{0:d2}" turns 5 into "05".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}", false)]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        protected internal StopSirenCommand()
        {
        }

        protected internal StopSirenCommand(int panelId, Guid id, int userId)
            : base(panelId, "91", id)
        {
            UserId = userId;
        }

        public override string ToString()
        {
            return $"UserId: {UserId}";
        }
    }
}
