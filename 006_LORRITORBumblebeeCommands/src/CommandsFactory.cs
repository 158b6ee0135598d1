using System;
using LORRITOR.Bumblebee.Commands.NonProtocolCommands;
using LORRITOR.Bumblebee.Commands.NonProtocolCommands.ServerCommands;

namespace LORRITOR.Bumblebee.Commands
{

    public class CommandsFactory
    {
        public Command SMSNotificationCommand(string message)
        {
            var result = new SMSNotificationCommand(message);
            result.ValidateArguments();
            return result;
        }

        public virtual Command SendTextCommand(int panelId, string commandText, string commandCode, int userId = 0, Guid messageId = default(Guid))
        {
            return new SendTextCommand(panelId, messageId,  userId, commandText, commandCode);
        }
    }
}
