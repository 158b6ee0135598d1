/*
 * Builds the "ZR" command that runs a numbered scenario. The number is written as two zero-padded
 * digits, so scenario 4 becomes "04".
 */
using System.ComponentModel.DataAnnotations;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class RunScenarioCommand : ECOPCommand
    {
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        public int ScenarioNumber { get; set; }

        protected internal RunScenarioCommand()
        {
        }

        protected internal RunScenarioCommand(int panelId, Guid id, int scenarioNumber)
            : base(panelId, "ZR", id)
        {
            ScenarioNumber = scenarioNumber;
        }

        /// <summary>
        /// Returns an empty string, so a logged command shows no argument values.
        /// </summary>
        public override string ToString()
        {
            return $"";
        }
    }
}
