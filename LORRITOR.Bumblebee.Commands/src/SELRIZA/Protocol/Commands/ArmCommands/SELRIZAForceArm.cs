/*
 * Builds the command with code "15", which carries an access code and one partition number. The
 * partition is validated to 0 to 99 and written as two digits.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.ArmCommands
{
    [System.Serializable]
    public class SELRIZAForceArm : TordaNixCommand
    {
        /// <summary>
        /// Partition 3 is written as 03.
        /// </summary>
        [NumberArgumentFormatter(Position = 1, Length = 2, Format = "{0:d2}", IsHex = false)]
        [RangeIntegerValidator(0, 99)]
        public int Partition { get; protected set; }

        protected internal SELRIZAForceArm(string accessCode, int partition) 
            : base(accessCode)
        {
            Partition = partition;
        }

        public override string CommandCode => "15";
    }
}
