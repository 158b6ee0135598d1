/*
 * Abstract header for panel commands. Subclasses set Head, ProtocolType, DateTimeFormat and
 * optionally GMT, and supply ParseCommandTime. ValidateArguments checks each property marked with
 * a PropertyValidator attribute through reflection. ToPanelMessage joins the fields in a fixed
 * order and places a hex length just after Head.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol
{
    [Serializable]
    public abstract class TordaNixCommandHeader
    {
        public abstract string ParseCommandTime();

        [RegexValidator(@"^[0-9A-F]{3}$")]
        public string MessageNumber { get; protected set; }
        public string MfModelVersion { get; protected set; }
        public string Ack { get; protected set; }
        public string DateTimeFormat { get; protected set; }
        public string Head { get; protected set; }
        public string ProtocolType { get; protected set; }
        public string GMT { get; protected set; }

        public DateTime CommandTime { get; protected set; }
        public string ExtraCommandText { get; set; }

        [RangeIntegerValidator(0, 99999999)]
        public int PanelId { get; protected set; }

        protected TordaNixCommandHeader(int panelId, string messageNumber = "000", bool ack = false,  string mfModelVersion = "000000", string extraCommandText = "")
        {
            PanelId = panelId;
            MessageNumber = messageNumber;
            // Ack is sent as the single character "1" or "0".
            Ack = ack ? "1" : "0";
            MfModelVersion = mfModelVersion;
            ExtraCommandText = extraCommandText;
        }

        public void ValidateArguments()
        {
            // Inherited validator attributes count too. The first value that fails stops the check
            // with an ArgumentException that names that property.
            foreach (var property in GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(PropertyValidator),true).Count() > 0))
            {
                foreach (var validator in property.GetCustomAttributes(typeof(PropertyValidator), true).Cast<PropertyValidator>())
                {
                    if (!validator.Validate(property.GetValue(this, null)))
                        throw new ArgumentException(string.Format("MessageHeader error: Argument {0} isn't within the correct range.", property.Name));
                }
            }
        }

        public string ToPanelMessage(int commandLength)
        {
            var builder = new StringBuilder();
            builder.Append(this.Head);
            builder.Append(this.MfModelVersion);
            builder.Append(this.MessageNumber);
            builder.Append(this.Ack);
            // Pads to eight digits, which matches the 0 to 99999999 range the validator allows.
            builder.Append(string.Format("{0:d8}", this.PanelId));

            // When GMT is set, the timestamp is the current UTC time in DateTimeFormat, not the
            // subclass's command time.
            if (GMT != null)
            {
                builder.AppendFormat(GMT);
                builder.AppendFormat(DateTime.UtcNow.ToString(DateTimeFormat));
            }
            else
            {
                builder.AppendFormat(ParseCommandTime());
            }

            builder.Append(ProtocolType);
            if (!string.IsNullOrWhiteSpace(ExtraCommandText))
            {
                builder.Append(ExtraCommandText);
            }
            // Insert message length
            builder.Insert(Head.Length, string.Format("{0:X3}", (builder.Length - Head.Length + commandLength)));
            return builder.ToString();
        }
    }
}
