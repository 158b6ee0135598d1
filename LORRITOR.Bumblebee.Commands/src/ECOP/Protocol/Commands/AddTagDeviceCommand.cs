/*
 * Builds the code "84" command that adds a tag device for a master user and links it to the user
 * given in AssociateUserId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddTagDeviceCommand : DeviceCommand
    {
        /// <summary>
        /// The user id is sent as two decimal digits, so user 7 becomes "07". The Range attribute
        /// allows only 1 to 32, which always fits in two digits.
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int AssociateUserId { get; set; }

        protected internal AddTagDeviceCommand()
        {
        }

        protected internal AddTagDeviceCommand(int panelId, Guid id, int masterId, int associateUserId) : base(panelId, id, "84", masterId)
        {
            AssociateUserId = associateUserId;
        }

        public override string ToString()
        {
            return string.Format("AssociateUserId: {0}", AssociateUserId);
        }
    }
}
