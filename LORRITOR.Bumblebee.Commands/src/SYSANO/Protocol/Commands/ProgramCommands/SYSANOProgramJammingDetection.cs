/*
 * Builds the PJ command, which configures jamming detection through a single enum field two
 * characters wide.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramJammingDetection : TordaNixCommand
    {
        // PJ 2xAAAA
        protected internal SYSANOProgramJammingDetection(string accessCode, JammingConfigurationType jammingConfiguration)
            : base(accessCode)
        {
            JammingConfiguration = jammingConfiguration;
        }

        public override string CommandCode => "PJ";

        /// <summary>
        /// Uses the string-based enum formatter with no numeric format. The two characters
        /// therefore come from that formatter's handling of JammingConfigurationType rather than
        /// from a d-format.
        /// </summary>
        [StringEnumArgumentFormatter(1, 2, typeof(JammingConfigurationType))]
        public JammingConfigurationType JammingConfiguration { get; protected set; }
    }
}
