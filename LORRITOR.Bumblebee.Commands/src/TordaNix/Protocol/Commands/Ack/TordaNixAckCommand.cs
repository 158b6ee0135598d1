/*
 * Acknowledgement command that builds its panel message by reflection over attribute-marked
 * properties. ValidateArguments checks the optional header and then every property carrying a
 * PropertyValidator attribute. ToPanelMessage concatenates formatted properties, prefixes the
 * header and appends a checksum. It has no command code and reads its panel id from the header, so
 * a header must be set before PanelId is read.
 */
using System;
using System.Linq;
using System.Text;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Ack
{
    [Serializable]
    public class TordaNixAckCommand : Command
    {
        public TordaNixCommandHeader Header { get; set; }

        protected internal TordaNixAckCommand()
        { }

        public void ValidateArguments()
        {
            // The header is optional here. When it is set, it is validated first, so a bad header
            // throws before any property is checked.
            if (Header != null)
            {
                Header.ValidateArguments();
            }

            // A property fails if any one of its validators rejects its current value. The same
            // query runs again inside the throw only to find the name of the first failing
            // property, so only one name is reported, in the order reflection returns the
            // properties.
            if (GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(PropertyValidator), true).Count() > 0).
                Where(p => p.GetCustomAttributes(typeof(PropertyValidator), true).Cast<PropertyValidator>().Any(validator => !validator.Validate(p.GetValue(this, null)))).Any())
            {
                // ReSharper disable UseStringInterpolation
                throw new ArgumentException(string.Format("Argument {0} isn't within the correct range.",
                                                          GetType().GetProperties().Where(
                                                              p => p.GetCustomAttributes(typeof(PropertyValidator), true).
                                                                  Count() > 0).
                                                              Where(
                                                                  p =>
                                                                  p.GetCustomAttributes(typeof(PropertyValidator), true).
                                                                      Cast<PropertyValidator>().
                                                                      Any(validator => !validator.Validate(p.GetValue(this, null)))).Select(p => p.Name).First()));
                // ReSharper restore UseStringInterpolation
            }
        }

        public override string ToPanelMessage()
        {
            StringBuilder builder = new StringBuilder();
            // The "#0" prefix is written when there is no header or the header's ExtraCommandText
            // is blank, and omitted otherwise.
            if (Header == null || string.IsNullOrWhiteSpace(Header.ExtraCommandText))
            {
                builder.Append("#0");
            }

            // Length-formatted properties are appended in ascending Order. If a property carries
            // several such attributes, only the first one returned is used.
            foreach (var propertyInfo in GetType().GetProperties().Where(
                p => p.GetCustomAttributes(typeof(BasicArgumentFormatter), true).Count() > 0).OrderBy(
                    p => ((BasicArgumentFormatter)p.GetCustomAttributes(typeof(BasicArgumentFormatter), true)[0]).Order))
            {
                builder.Append(((BasicArgumentFormatter)propertyInfo.GetCustomAttributes(typeof(BasicArgumentFormatter), true)[0])
                    .Convert(propertyInfo.GetValue(this, null)));
            }

            // The no-length properties are sorted separately and always come after all
            // length-formatted ones, whatever their Order values.
            foreach (var propertyInfo in GetType().GetProperties().Where(
                p => p.GetCustomAttributes(typeof(BasicArgumentFormatterNoLength), true).Count() > 0).OrderBy(
                    p => ((BasicArgumentFormatterNoLength)p.GetCustomAttributes(typeof(BasicArgumentFormatterNoLength), true)[0]).Order))
            {
                builder.Append(((BasicArgumentFormatterNoLength)propertyInfo.GetCustomAttributes(typeof(BasicArgumentFormatterNoLength), true)[0])
                    .Convert(propertyInfo.GetValue(this, null)));
            }

            if (Header != null)
            {
                // The header is prepended last because it is given the body length plus 5, which
                // is only known once the body is complete.
                builder.Insert(0, Header.ToPanelMessage(builder.Length + 5));
            }

            // The checksum covers the header and body plus a trailing "!", and the message then
            // ends with "!" followed by that checksum.
            builder.AppendFormat("!{0}", CRCLib.BuildCRC(string.Format("{0}!", builder)));
            return builder.ToString();
        }

        public override int PanelId
        {
            get
            {
                // Unlike ToPanelMessage, this does not guard against a null header.
                return Header.PanelId;
            }
        }

        public override string CommandCode
        {
            get
            {
                // Ack commands have no command code: both reading and writing it throw
                // NotSupportedException.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
