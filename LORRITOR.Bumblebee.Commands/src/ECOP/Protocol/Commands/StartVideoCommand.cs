/*
 * Builds the "VS" command that starts video from one device for one user. ToString shows both ids.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class StartVideoCommand : ECOPCommand
    {
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        /// <summary>
        /// Written as three zero-padded digits while the Range allows 1 to 64, so device 7 becomes
        /// "007".
        /// </summary>
        [NumberArgumentFormatter(2, 3, "{0:d3}")]
        [Range(1, 64, ErrorMessage = "IPDDeviceId value must be between 1 and 64")]
        public int IPDDeviceId { get; set; }

        protected internal StartVideoCommand()
        {
        }

        protected internal StartVideoCommand(int panelId, Guid id, int userId, int ipdDeviceId)
            : base(panelId, "VS", id)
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
