/*
 * Extends the shared header with defaults for protocol type, head text and date-time format. When
 * constructed, it stamps the command time from the default date-time provider.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Helpers;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol
{
    [Serializable]
    public class EhcpCommandHeader : TordaNixCommandHeader
    {
        protected internal EhcpCommandHeader(int panelId, string ehcpProtocol = "P", string messageNumber = "000", bool ack = false,
            string head = "EHCP", string mfModelVersion = "000000", string 
                dateTimeFormat = "000yyMMddHHmmss", string extraCommandText = "")
            : base(panelId, messageNumber, ack, mfModelVersion, extraCommandText)
        {
            ProtocolType = ehcpProtocol;
            Head = head;
            DateTimeFormat = dateTimeFormat;
            CommandTime = DateTimeService.Get(DateTimeProviderTypeEnum.Default).Value;
        }


        /// <summary>
        /// Formats the stored command time when GMT is "000", and the current UTC time otherwise,
        /// both with DateTimeFormat.
        /// </summary>
        public override string ParseCommandTime()
        {
            return GMT == "000" ? CommandTime.ToString(DateTimeFormat) : DateTime.UtcNow.ToString(DateTimeFormat);
        }
    }
}
