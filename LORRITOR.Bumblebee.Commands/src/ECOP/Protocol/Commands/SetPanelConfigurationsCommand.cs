/*
 * Builds the "CU" command that sends a block of configuration parameters to a panel. The
 * constructor always sets Version to 0, and Payload goes through a dynamic formatter with no fixed
 * width. ToString returns an empty string.
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class SetPanelConfigurationsCommand : ECOPCommand
    {
        /// <summary>
        /// The pattern accepts 0 to 32 or 99: 5, 32 and 99 pass, and 33 fails. The value is written
        /// as two zero-padded digits.
        /// </summary>
        [NumberArgumentFormatter(3, 2, "{0:d2}")]
        [RegularExpression(@"^(?:\d|[1-2]\d|3[0-2]|99)$")]
        public int UserId { get; set; }

        [NumberArgumentFormatter(4, 2, "{0:X2}")]
        public int Version { get; set; }

        /// <summary>
        /// Written in hex, so 12 parameters become "0C".
        /// </summary>
        [NumberArgumentFormatter(5, 2, "{0:X2}")]
        public int ParametersCount { get; set; }

        [DynamicStringArgumentFormatter(6)]
        public string Payload { get; set; }

        protected internal SetPanelConfigurationsCommand()
        {
        }

        protected internal SetPanelConfigurationsCommand(int panelId, Guid id, int userId, int parametersCount, string payload)
            : base(panelId, "CU", id)
        {
            UserId = userId;
            Version = 0;
            ParametersCount = parametersCount;
            Payload = payload;
        }

        public override string ToString()
        {
            return $"";
        }
    }
}
