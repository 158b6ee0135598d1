using System;
using LORRITOR.Bumblebee.Common.Formatters;
using System.ComponentModel.DataAnnotations;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{	
	/// <summary>
	/// Arms one partition for a user. Subclasses reuse the layout with a different command code.
	/// </summary>
	[Serializable]
	public class PartArmCommand : ECOPCommand
	{
        /// <summary>
        /// Field is intended to store UserID. Setter is private
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; private set; }

        /// <summary>
        /// Field is intended to store DevicePartition Id. Setter is private
        /// </summary>
        [EnumArgumentFormatter(2, 3, typeof(DevicePartition), "{0:d3}")]        
        public DevicePartition DevicePartition { get; private set; }

        /// <summary>
        /// Default constructor for serialization of PartArmCommand.
        /// </summary>
        protected internal PartArmCommand() : base(){			
		}
		/// <summary>
		/// Constructing PartArmCommand.
		/// </summary>
		/// <param name="panelId">Field is intended to store PanelId. Setter is private</param>
		/// <param name="messageId">Field is intended to store MessageId. Setter is private</param>
		/// <param name="userId">Field is intended to store UserID. Setter is private</param>
		/// <param name="devicePartition">Field is intended to store DevicePartition. Setter is private</param>
        protected internal PartArmCommand(int panelId, Guid messageId, int userId, DevicePartition devicePartition) : this(panelId, "K2", messageId, userId, devicePartition)
        {
            
        }

        /// <summary>
        /// Lets subclasses supply their own code while keeping field 1 as the user and field 2 as
        /// the partition.
        /// </summary>
        protected internal PartArmCommand(int panelId, string code, Guid messageId, int userId, DevicePartition devicePartition) : base(panelId, code, messageId)
        {
            UserId = userId;
            // The partition is written as three decimal digits, for example "002".
            DevicePartition = devicePartition;

        }
    }
}
