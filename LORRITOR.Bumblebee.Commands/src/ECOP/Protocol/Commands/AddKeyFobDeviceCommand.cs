/*
 * Defines the "75" command that ECOPCommandsFactory.AddKeyFob builds. DeviceCommand holds the
 * master id, and this class adds one field, the related user id, annotated to stay within 1..32.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using System.ComponentModel.DataAnnotations;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddKeyFobDeviceCommand : DeviceCommand
    {
        [NumberArgumentFormatter(0x1, 2)]
        [Range(1, 32, ErrorMessage = "RelatedUserId value must be between 1 and 32")]
        public int RelatedUserId
        {
            get;
            set;
        }

        protected internal AddKeyFobDeviceCommand()
        {
        }

        protected internal AddKeyFobDeviceCommand
            (int panelId, Guid id, int masterId, int relatedUserId)
            : base(panelId, id, "75", masterId)
        {
            RelatedUserId = relatedUserId;
        }

        /// <summary>
        /// Only RelatedUserId appears in the text; the master id held by DeviceCommand is not
        /// included.
        /// </summary>
        public override string ToString()
        {
            return string.Format("RelatedUserId: {0}", RelatedUserId);
        }
    }
}
