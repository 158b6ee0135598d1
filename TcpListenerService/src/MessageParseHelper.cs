/*
 * Classifies raw event text with two precompiled regular expressions, and builds and encodes
 * acknowledgement replies. CreateAckMessage picks a command factory from the header's protocol,
 * formats the message counter, and renders the factory's ack command as panel text.
 * AckMessageToBytes is what ListenerTcpSessionHelper uses to turn the ack text into the bytes sent
 * back.
 */
using LORRITOR.Bumblebee.Commands;
using LORRITOR.Bumblebee.Events;
using System.Text;
using System.Text.RegularExpressions;
using ElraRa.Infrastructure.Entites;

namespace TcpListenerService
{
    public static class MessageParseHelper
    {
        /// <summary>
        /// Matches "EHCP", then any 60 characters other than line breaks, then "USM" at index 64,
        /// then at least one more character.
        /// </summary>
        private static readonly Regex EhcpUsmPattern = new Regex("^EHCP(.{60})USM(.+)", RegexOptions.Compiled);
        /// <summary>
        /// Matches "EHCP", 60 characters, and "IC0" at index 64 followed by 0, 6 or 9, then at
        /// least one more character. "IC00..." matches; "IC01..." does not.
        /// </summary>
        private static readonly Regex EhcpForNonimmediateCommandPattern = new Regex("^EHCP(.{60})IC0[069](.+)", RegexOptions.Compiled);

        public static bool NotEhcprotocolOrUsm(string stringEventsMessage)
        {
            // True for any text that does not start with "EHCP", and for EHCP text carrying the
            // USM code. A null argument throws from StartsWith.
            return !stringEventsMessage.StartsWith("EHCP") || EhcpUsmPattern.IsMatch(stringEventsMessage);
        }

        public static bool EventForNonimmediateCommand(string stringEventsMessage)
        {
            return EhcpForNonimmediateCommandPattern.IsMatch(stringEventsMessage);
        }

        /// <summary>
        /// Creating ack/nack message with updated server time-stamp
        /// </summary>
        /// <param name="messageHeader"></param>
        /// <param name="isAck"></param>
        /// <param name="commandText"></param> may be null and witll be treated for defaults
        /// <returns></returns>
        public static string CreateAckMessage(EventMessageHeader messageHeader, bool isAck, string commandText)
        {
            CommandsFactory factory;
            // Unknown protocols fall back to the SYSANO factory, the same as TordaNix and MMX.
            switch (messageHeader.Protocol)
            {
                case ProtocolType.TordaNix:
                case ProtocolType.MMX:
                    factory = new LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory();
                    break;
                case ProtocolType.SELRIZA:
                    factory = new LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.SELRIZACommandsFactory();
                    break;
                case ProtocolType.EHCP:
                    factory = new LORRITOR.Bumblebee.Commands.EHCP_Protocol.EhcpCommandsFactory();
                    break;
                default:
                    factory = new LORRITOR.Bumblebee.Commands.SYSANO.Protocol.SYSANOCommandsFactory();
                    break;
            }

            // The counter is written as uppercase hex padded to three digits, e.g. 26 becomes "1A"
            // and then "01A". PadLeft never shortens, so 4096 gives "1000".
            var message = factory.AckCommand(messageHeader.PanelId, messageHeader.MessageCounter.ToString("X").PadLeft(3, '0'), isAck, commandText);
            return message.ToPanelMessage();
        }

        public static byte[] AckMessageToBytes(string commandString)
        {
            // Encoding.Default is UTF-8 on .NET Core and later, so ASCII-only ack text yields one
            // byte per character.
            return Encoding.Default.GetBytes(commandString);
        }
    }
}
