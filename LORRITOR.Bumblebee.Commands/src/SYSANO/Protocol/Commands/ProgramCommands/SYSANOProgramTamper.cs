/*
 * Builds the PT command, which configures tamper handling through a single enum field two
 * characters wide.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramTamper : TordaNixCommand
    {
        // PT 2xAAAA
        protected internal SYSANOProgramTamper(string accessCode, TamperConfigurationType tamperConfiguration)
            : base(accessCode)
        {
            TamperConfiguration = tamperConfiguration;
        }

        public override string CommandCode => "PT";

        /// <summary>
        /// Formatted by the string-based enum formatter with no numeric format string. The two
        /// characters come from that formatter's handling of TamperConfigurationType.
        /// </summary>
        [StringEnumArgumentFormatter(1, 2, typeof(TamperConfigurationType))]
        public TamperConfigurationType TamperConfiguration { get; protected set; }
    }
}
