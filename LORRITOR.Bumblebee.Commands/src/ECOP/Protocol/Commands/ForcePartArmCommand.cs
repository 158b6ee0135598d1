/*
 * Sends code "12" with the same user and partition arguments as PartArmCommand, through its
 * constructor that accepts a command code.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using System.ComponentModel.DataAnnotations;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{	
	[Serializable]
	public class ForcePartArmCommand : PartArmCommand	
    {
        protected internal ForcePartArmCommand(): base() {

        }

		protected internal ForcePartArmCommand(int panelId, Guid messageId, int userId, DevicePartition devicePartition):base(panelId, "12", messageId, userId, devicePartition) {
			
		}
    }
}
