/*
 * Header used by every SELRIZA command. The factory creates it with the panel id and default
 * settings, and it replaces the TordaNix command time with a SELRIZA-format timestamp taken from
 * the shared date-time service.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using ElraRa.Infrastructure.Interfaces.Helpers;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol
{
    [Serializable]
    public class SELRIZACommandHeader : TordaNixCommandHeader
    {

        /// <summary>
        /// Header for this variant: "SELRIZA" head, protocol type "P" by default, and a timestamp
        /// taken once at construction.
        /// </summary>
        protected internal SELRIZACommandHeader(int panelId, string selrizaProtocol = "P", string messageNumber = "000", bool ack = false,
                                        string head = "SELRIZA", string mfModelVersion = "000000", string dateTimeFormat = "000yyMMddHHmmss") 
            : base(panelId, messageNumber, ack, mfModelVersion)
        {
            ProtocolType = selrizaProtocol;
            Head = head;
            DateTimeFormat = dateTimeFormat;
            CommandTime = DateTimeService.Get().Value;
        }


        public override string ParseCommandTime()
        {
            // In a .NET custom date format, "0" is not a specifier, so the default format writes a
            // literal 000 and then two-digit year, month, day, 24-hour hour, minute and second,
            // giving 15 characters in all.
            return CommandTime.ToString(DateTimeFormat);
        }
    }
}
