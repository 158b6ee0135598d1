using System;
using LORRITOR.Bumblebee.Common.Formatters;
using System.ComponentModel.DataAnnotations;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{	
    /// <summary>
    /// Command to force arm certain partition
    /// </summary>
	[Serializable]
    public class ForceArmCommand : ECOPCommand
    {
        /// <summary>
        /// UserId
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; private set; }
		
		/// <summary>
		/// Parameterless constructor for serialization; UserId has a private setter.
		/// </summary>
		protected internal ForceArmCommand() : base(){
			
		}

		/// <summary>
        /// Construct new instance of ForceArmCommand
		/// </summary>
		/// <param name="panelId">Panel Id</param>
		/// <param name="id">Message id</param>
		/// <param name="userId">User Id</param>
        protected internal ForceArmCommand(int panelId, Guid id, int userId) : base(panelId, "11", id)
        {
            // Command code 11 carries only the user, with no partition.
            UserId = userId;
        }
    }
}
