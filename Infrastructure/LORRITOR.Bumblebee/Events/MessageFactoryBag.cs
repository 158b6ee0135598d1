using System.Text.RegularExpressions;
using LORRITOR.Bumblebee.Events.TordaNix.Protocol.Events;

namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// Reads an event message. The header has the layout the panel commands' headers write:
    /// head, length (3 hex), model (6), message number (3 hex), ack (0/1), panel id (8 digits), time, protocol type...
    /// Of the events only an EHCP command acknowledgement is read: "USM" after the 60 characters that follow "EHCP",
    /// then the answer code as two decimal digits, the number of its <see cref="USMACKCode"/> member.
    /// </summary>
    public class MessageFactoryBag
    {
        private static readonly Regex HeaderPattern = new Regex("^(EHCP|SELRIZA|SYSANO)[0-9A-F]{3}[0-9A-Z]{6}([0-9A-F]{3})[01]([0-9]{8})[0-9]", RegexOptions.Compiled);

        private static readonly Regex EhcpUsmPattern = new Regex("^EHCP.{60}USM([0-9]{2})", RegexOptions.Compiled);

        public EventsMessage CreateMessage(string message)
        {
            var match = HeaderPattern.Match(message ?? string.Empty);
            if (!match.Success)
            {
                throw new FormatException($"Not a readable event message: {message}");
            }

            var protocol = match.Groups[1].Value switch
            {
                "EHCP" => ProtocolType.EHCP,
                "SELRIZA" => ProtocolType.SELRIZA,
                _ => ProtocolType.TordaNix
            };
            var header = new EventMessageHeader { Protocol = protocol, MessageCounter = Convert.ToInt32(match.Groups[2].Value, 16), PanelId = int.Parse(match.Groups[3].Value) };
            var eventsMessage = new EventsMessage { Header = header, Message = message };
            var usm = EhcpUsmPattern.Match(message);
            if (usm.Success)
            {
                eventsMessage.Events.Add(new UserMessageEvent { EventCodeId = EventCodeId.USMAck, AckCode = (USMACKCode)int.Parse(usm.Groups[1].Value) });
            }

            return eventsMessage;
        }
    }
}
