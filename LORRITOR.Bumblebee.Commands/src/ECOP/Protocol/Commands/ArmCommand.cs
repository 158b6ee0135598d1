/*
 * Builds the "K1" arm command, whose only argument is the id of the arming user.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ArmCommand : ECOPCommand
    {
        /// <summary>
        /// User 12 is sent as "12" and user 3 as "03". The Range attribute keeps the value between
        /// 1 and 32.
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        protected internal ArmCommand()
        {           
        }

        protected internal ArmCommand(int panelId, Guid id, int userId) : base(panelId, "K1", id)
        {
            UserId = userId;
        }

        public override string ToString()
        {
            return string.Format("UserId: {0}", UserId);
        }
    }
}
