/*
 * Defines command "AO", which sends a minutes value through the TordaNix base with the caller's
 * access code and writes it zero-padded to four digits.
 */
using System;
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Configuration
{
    [Serializable]
    public class EhcpConfigureOutOfHomeAlertSettings : TordaNixCommand
    {
        protected internal EhcpConfigureOutOfHomeAlertSettings(string accessCode, int minutes) : base(accessCode)
        {
            OutOfHomeTime = minutes;
        }

        /// <summary>
        /// The 0–9999 range fits the four-digit format, so 45 becomes "0045".
        /// </summary>
        [NumberArgumentFormatter(1, 4, "{0:d4}")]
        [RangeIntegerValidator(0, 9999)]
        public int OutOfHomeTime { get; protected set; }

        public override string CommandCode => "AO";
    }
}
