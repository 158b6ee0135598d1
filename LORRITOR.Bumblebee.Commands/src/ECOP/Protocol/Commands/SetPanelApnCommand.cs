/*
 * Builds the "AP" command that sets a panel's APN address, user name and password, along with a
 * serial number and an SMS flag. The constructor stores the values, upper-cases the serial and
 * rejects the three text fields if together they are too long. ToPanelMessage then changes the
 * text the base class produces before it is returned.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class SetPanelApnCommand : ECOPCommand
    {
        private const int FieldLength = 30;
        private const int MaxTotalLength = 55;

        [Required]
        [StringArgumentFormatter(1, FieldLength, ',')]
        public string ApnAddress { get; set; }

        [Required]
        [StringArgumentFormatter(2, FieldLength, ',')]
        public string UserName { get; set; }

        [Required]
        [StringArgumentFormatter(3, FieldLength)]
        public string Password { get; set; }

        [StringArgumentFormatter(4, 8, ',')]
        public string SerialNumber { get; set; }

        [BoolArgumentFormatter(5, 1)]
        public bool SentBySms { get; set; }

        protected internal SetPanelApnCommand()
        {
        }

        /// <summary>
        /// Builds the usual message, then replaces each occurrence of the message id's
        /// CompressedGuid text with a fixed literal string. If that text does not appear, the
        /// message is returned unchanged.
        /// </summary>
        public override string ToPanelMessage()
        {
            return base.ToPanelMessage().Replace(new CompressedGuid(MessageId).ToString(), "1234567890abcdefghijkl");
        }

        protected internal SetPanelApnCommand(int panelId, Guid messageId, string apnAddress, string userName, string password, string serial, bool sentBySms)
            : base(panelId, "AP", messageId)
        {
            ApnAddress = apnAddress;
            UserName = userName;
            Password = password;
            // Calling ToUpper on a null serial throws NullReferenceException, before the length
            // check runs.
            SerialNumber = serial.ToUpper();
            SentBySms = sentBySms;

            // Joins the three fields with commas, treating null as empty, and caps the total at 55
            // characters. For example, 30 + 1 + 12 + 1 + 12 = 56 characters throws
            // ArgumentException, even though each field fits its own 30-character width.
            string combinedInput = $"{apnAddress ?? string.Empty},{userName ?? string.Empty},{password ?? string.Empty}";
            if (combinedInput.Length > MaxTotalLength)
            {
                throw new ArgumentException("Command arguments string exceeded its length");
            }
        }
    }
}
