/*
 * Base for device-enrolment commands. It holds the master user id, sent as two decimal digits and
 * limited to 1 to 32. The panel id, message id and command code go on to ECOPCommand.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class DeviceCommand : ECOPCommand
    {
        
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "Master Id value must be between 1 and 32")]
        public int MasterId {get; set;}

        protected internal DeviceCommand()
        {            
        }

        /// <summary>
        /// The command code comes from each subclass, for example "71" or "84". This constructor
        /// only adds the master id.
        /// </summary>
        protected internal DeviceCommand(int panelId, Guid id,string commandCode, int masterId):base(panelId,commandCode,id)
        {

            MasterId = masterId;

        }

    }
}
