/*
 * Builds the "C1" command that enables community users on behalf of a master user. It derives from
 * ECOPCommand directly and declares its own MasterId, with the same two-digit format and 1 to 32
 * range as DeviceCommand.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    /// <summary>
    /// Commands to enable community users
    /// </summary>
    [Serializable]
    public class EnableCommunityUsersCommand : ECOPCommand
    {
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "Master Id value must be between 1 and 32")]
        public int MasterId { get; set; }

        protected internal EnableCommunityUsersCommand()
        {
        }

        protected internal EnableCommunityUsersCommand(int panelId, Guid id, int masterId) : base(panelId, "C1", id)
        {
            MasterId = masterId;
        }

        public override string ToString()
        {
            return string.Format("MasterId: {0}", MasterId);
        }
    }
}
