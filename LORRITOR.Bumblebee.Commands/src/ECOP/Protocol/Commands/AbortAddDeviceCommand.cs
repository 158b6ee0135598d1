/*
 * Builds the ECOP abort-add-device command for one master id, sent and parsed under code "77".
 * ECOPCommandsFactory.AbortAddDevice creates it, and the factory's parse table maps "77" back to
 * this class.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

using System.ComponentModel.DataAnnotations;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AbortAddDeviceCommand : ECOPCommand
    {
        [NumberArgumentFormatter(0x1, 2)]
        [Range(1, 32, ErrorMessage = "Master Id value must be between 1 and 32")]
        public int MasterId
        {
            get;
            set;
        }

        /// <summary>
        /// ECOPCommandsFactory.LoadCommand invokes this empty constructor by reflection before the
        /// header and body are parsed into the object.
        /// </summary>
        protected internal AbortAddDeviceCommand()
        {
        }

        protected internal AbortAddDeviceCommand
            (int panelId, Guid id, int masterId)
            : base(panelId, "77", id)
        {
            MasterId = masterId;
        }

        public override string ToString()
        {
            return string.Format("MasterId: {0}", MasterId);
        }
    }
}
