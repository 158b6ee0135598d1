/*
 * Builds command "AS", which adds a siren for a master user and carries no arguments beyond the
 * MasterId from DeviceCommand.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddSirenDeviceCommand : DeviceCommand
    {
        protected internal AddSirenDeviceCommand()
        {
        }

        protected internal AddSirenDeviceCommand(int panelId, Guid id, int masterId) : base(panelId, id, "AS", masterId)
        {

        }
    }    
}
