/*
 * Builds the SDES v3 form of the SYSANO command header. With default arguments it passes model
 * version "020400" and time format "yyMMddHHmm" to the base, then stores the GMT value and formats
 * the command time with the stored format.
 */
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol;
using System;
using ElraRa.Infrastructure.Interfaces.Helpers;

namespace LORRITOR.Bumblebee.Commands.SDESV3.Protocol
{
    [Serializable]
    public class SDESv3CommandHeader : SYSANOCommandHeader
    {
        protected internal SDESv3CommandHeader(int panelId, string sysanoProtocol = "P", string messageNumber = "000", bool ack = false,
            string head = "SYSANO", string mfModelVersion = "020400", string gmt = "000", string dateTimeFormat = "yyMMddHHmm")
            : base(panelId, sysanoProtocol, messageNumber, ack, head, mfModelVersion, dateTimeFormat)
        {
            // The base constructor takes no GMT value, so it is set here after the base
            // constructor has run.
            this.GMT = gmt;
        }

        public override string ParseCommandTime()
        {
            return this.CommandTime.ToString(this.DateTimeFormat);
        }
    }
}
