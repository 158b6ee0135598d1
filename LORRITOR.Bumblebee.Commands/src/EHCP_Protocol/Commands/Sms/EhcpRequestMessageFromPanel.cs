/*
 * Builds the "SM" command, which asks the panel to send a text message to a phone number. The text
 * length sent with it is computed from the message. The phone number and text getters pad to 15
 * and 84 characters.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Sms
{
    [System.Serializable]
    public class EhcpRequestMessageFromPanel : TordaNixCommand
    {
        protected internal EhcpRequestMessageFromPanel(string accessCode, int textMode, string phoneNumber, string messageText)
            : base(accessCode)
        {
            TextMode = textMode;
            PhoneNumber = phoneNumber;
            MessageText = messageText;
        }

        public override string CommandCode { get { return "SM"; } }

        /// <summary>
        /// The validator accepts only 0 for the text mode.
        /// </summary>
        [NumberArgumentFormatter(Position = 1, Length = 1, Format = "{0:d1}", IsHex = false)]
        [RangeIntegerValidator(0, 0)]
        public int TextMode { get; set; }

        private string _phoneNumber;
        [StringArgumentFormatter(Position = 3, Length = 15)]
        [RegexValidator("^.{1,15}$")]
        public string PhoneNumber { get { return _phoneNumber.PadRight(15); } set { _phoneNumber = value; } }

        /// <summary>
        /// The length trims the padded text first. For example, "Hello" is padded to 84 characters,
        /// trimmed back to 5, and written as 05. Leading spaces the caller supplied are trimmed
        /// too, and the validator caps the length at 84.
        /// </summary>
        [NumberArgumentFormatter(Position = 4, Length = 2, Format = "{0:d2}", IsHex = false)]
        [RangeIntegerValidator(0, 84)]
        public int MessageTextLength { get { return string.IsNullOrEmpty(MessageText) ? 0 : MessageText.Trim().Length; } }

        private string _messageText;
        [StringArgumentFormatter(Position = 5, Length = 84)]
        public string MessageText { get { return _messageText.PadRight(84); } set { _messageText = value; } }
    }
}
