/*
 * Extends the TordaNix header with SYSANO fields. The base constructor receives the panel id,
 * message number, ack flag and model version; this constructor then stores the protocol type, head
 * and time format and takes the current time from DateTimeService. ParseCommandTime formats that
 * time, which is captured once when the header is built rather than when it is parsed.
 */
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using System;
using ElraRa.Infrastructure.Interfaces.Helpers;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol
{
    [Serializable]
    public class SYSANOCommandHeader : TordaNixCommandHeader
    {
        protected internal SYSANOCommandHeader(int panelId, string sysanoProtocol = "P", string messageNumber = "000", bool ack = false,
            string head = "SYSANO", string mfModelVersion = "000000", string dateTimeFormat = "000yyMMddHHmm")
            : base(panelId, messageNumber, ack, mfModelVersion)
        {
            this.ProtocolType = sysanoProtocol;
            this.Head = head;
            this.DateTimeFormat = dateTimeFormat;
            this.CommandTime = DateTimeService.Get().Value;
        }
        public override string ParseCommandTime()
        {
            return this.CommandTime.ToString(this.DateTimeFormat);
        }
    }
}
