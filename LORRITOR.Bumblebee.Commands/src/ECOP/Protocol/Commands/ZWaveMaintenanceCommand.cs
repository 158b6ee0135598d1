/*
 * Builds the ECOP command with code "ZM" that carries a user id, an operation code and an
 * operation parameter; the last two are written as two-digit hex.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ZWaveMaintenanceCommand : ECOPCommand
    {
        /// <summary>
        /// The Range attribute declares user ids from 1 to 32.
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}", false)]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        [NumberHexArgumentFormatter(2, 2, "{0:X2}")]
        public int OperationCode { get; set; }
        
        [NumberHexArgumentFormatter(3, 2, "{0:X2}")]
        public int OperationParam { get; set; }

        protected internal ZWaveMaintenanceCommand()
        {
        }

        /// <summary>
        /// operationParam defaults to 0, which is written as "00"; an operation code of 255 becomes
        /// "FF".
        /// </summary>
        protected internal ZWaveMaintenanceCommand(int panelId, int userId, Guid id, int operationCode, int operationParam = 0)
            : base(panelId, "ZM", id)
        {
            UserId = userId;
            OperationCode = operationCode;
            OperationParam = operationParam;
        }

        public override string ToString()
        {
            return $"Command: {this.CommandCode}";
        }
    }
}
