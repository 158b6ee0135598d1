/*
 * Holds an SMS text on the server side and returns it unchanged as the panel message.
 * ValidateArguments checks each property that carries a PropertyValidator attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.NonProtocolCommands.ServerCommands
{
    [Serializable]
    public class SMSNotificationCommand : Command
    {
        [StringArgumentFormatter(1, 640)]
        [RegexValidator("^(.|\n){0,640}$")]
        public string Message { get; protected set; }

        protected internal SMSNotificationCommand(string message)
        {
            Message = message;
        }

        public void ValidateArguments()
        {
            // Reflects over the public properties of the runtime type, including subclasses, and
            // keeps those with PropertyValidator attributes, inherited ones included. It throws
            // ArgumentException naming the first property for which any validator returns false.
            // If all validators pass, it returns normally.
            foreach (var p in GetType().GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(PropertyValidator), true).Any()).Where(
                    p => p.GetCustomAttributes(typeof(PropertyValidator), true).Cast<PropertyValidator>()
                        .Any(validator => !validator.Validate(p.GetValue(this, null)))))
            {
                throw new ArgumentException(string.Format("Argument: {0} - isn't within the correct range.", p.Name));
            }
        }

        public override string ToPanelMessage()
        {
            return Message;
        }

        public override int PanelId
        {
            get { throw new NotImplementedException(); }
        }

        public override string CommandCode
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }
}
