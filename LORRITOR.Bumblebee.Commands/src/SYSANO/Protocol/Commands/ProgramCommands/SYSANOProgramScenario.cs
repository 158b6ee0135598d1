/*
 * Builds the P9 command: a 15-character transmission scenario followed by a one-digit photo/video
 * transmission type.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramScenario : TordaNixCommand
    {
        // P9 15xSCN 1xPT
        protected internal SYSANOProgramScenario(string accessCode, string transmissionScenario, PhotoVideoTransmissionType activateDeviceType)
            : base(accessCode)
        {
            TransmissionScenario = transmissionScenario;
            ActivateDeviceType = activateDeviceType;
        }

        public override string CommandCode => "P9";

        /// <summary>
        /// Exactly 15 characters, each from 0 to 3. So 012301230123012 passes, while a 14-character
        /// string or one that contains a 4 fails.
        /// </summary>
        [StringArgumentFormatter(1, 15)]
        [RegexValidator("^[0-3]{15}$")]
        public string TransmissionScenario { get; protected set; }

        /// <summary>
        /// Holds a PhotoVideoTransmissionType, written as its numeric value in one digit at
        /// position 2.
        /// </summary>
        [EnumArgumentFormatter(2, 1, typeof(PhotoVideoTransmissionType), "{0:d1}")]
        public PhotoVideoTransmissionType ActivateDeviceType { get; protected set; }
    }
}
