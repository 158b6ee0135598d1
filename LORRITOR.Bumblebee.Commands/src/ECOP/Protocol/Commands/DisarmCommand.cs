/*
 * Builds the "K3" disarm command, carrying the user id and that user's PIN code. Both values are
 * data members for data-contract serialization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    [DataContract]
    public class DisarmCommand : ECOPCommand
    {
        [DataMember]
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
        public int UserId { get; set; }

        /// <summary>
        /// The PIN is argument 4 and is rendered by the string formatter with the width given in
        /// its attribute.
        /// </summary>
        [DataMember]
        [StringArgumentFormatter(4, 4)]
        [StringLength(4, ErrorMessage = "User Code length must be 4 digit length but it contains {1} digits")]
        public string PinCode { get; set; }      

        protected internal DisarmCommand()
        {
        }

        protected internal DisarmCommand(int panelId, Guid id, int userId, string pinCode)
            : base(panelId, "K3", id)
        {
            UserId = userId;
            PinCode = pinCode;

        }
        public override string ToString()
        {
            // The PIN is replaced by a fixed "****", so the summary shows only the user id.
            return string.Format("UserId: {0}, UserCode: {1}", UserId, "****");
        }
    }
}
