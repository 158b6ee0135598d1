/*
 * Builds the ECOP command with code "ST" that names a user and an IPD device, each written as a
 * zero-padded decimal argument.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class StopVideoCommand : ECOPCommand
    {
        [NumberArgumentFormatter(1, 2, "{0:d2}", false)]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        /// <summary>
        /// Written with "{0:d3}" and declared in the range 1 to 64, so 7 becomes "007".
        /// </summary>
        [NumberArgumentFormatter(2, 3, "{0:d3}", false)]
        [Range(1, 64, ErrorMessage = "IPDDeviceId value must be between 1 and 64")]
        public int IPDDeviceId { get; set; }

        protected internal StopVideoCommand()
        {
        }

        protected internal StopVideoCommand(int panelId, Guid id, int userId, int ipdDeviceId)
            : base(panelId, "ST", id)
        {
            UserId = userId;
            IPDDeviceId = ipdDeviceId;
        }

        public override string ToString()
        {
            return $"UserId: {UserId}, IPDDeviceId: {IPDDeviceId}";
        }
    }
}
