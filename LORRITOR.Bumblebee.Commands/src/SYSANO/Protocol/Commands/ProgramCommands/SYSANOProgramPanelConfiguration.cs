/*
 * Builds the P0 command that configures the panel itself: a new eight-digit panel id, entry and
 * exit times for full and part/perimeter arming, siren volume and time, beep volume, how faults
 * are reported and a delay time. The constructor copies its eleven arguments one to one into
 * properties that their formatter attributes number 1 to 11. Each integer field has a validator
 * range that fits within its digit count.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramPanelConfiguration : TordaNixCommand
    {
        // P0 1xAA 8xNN 3xNN 3xNN 3xNN 3xNN 2xVV 3xSS 2xBV1 1xFT [,4xTT]
        protected internal SYSANOProgramPanelConfiguration(string accessCode, ActionType action, int newPanelId, int fullArmEntryTime, int partPerimeterArmEntryTime, int fullArmExitTime, int partPerimeterArmExitTime, int sirenVolume, int sirenTime, int beepVolume, ReportFaultType faultType, int timeOfDelay)
            : base(accessCode)
        {
            Action = action;
            NewPanelId = newPanelId;
            FullArmEntryTime = fullArmEntryTime;
            PartPerimeterArmEntryTime = partPerimeterArmEntryTime;
            FullArmExitTime = fullArmExitTime;
            PartPerimeterArmExitTime = partPerimeterArmExitTime;
            SirenVolume = sirenVolume;
            SirenTime = sirenTime;
            BeepVolume = beepVolume;
            FaultType = faultType;
            TimeOfDelay = timeOfDelay;
        }

        public override string CommandCode => "P0";

        [EnumArgumentFormatter(1, 1, typeof(ActionType), "{0:d1}")]
        public ActionType Action { get; protected set; }

        /// <summary>
        /// Eight digits with range 0–99999999, which fits in an int; 1234 is written as 00001234.
        /// </summary>
        [NumberArgumentFormatter(2, 8, "{0:d8}")]
        [RangeIntegerValidator(0, 99999999)]
        public int NewPanelId { get; protected set; }

        [NumberArgumentFormatter(3, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int FullArmEntryTime { get; protected set; }

        [NumberArgumentFormatter(4, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int PartPerimeterArmEntryTime { get; protected set; }

        [NumberArgumentFormatter(5, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int FullArmExitTime { get; protected set; }

        [NumberArgumentFormatter(6, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int PartPerimeterArmExitTime { get; protected set; }

        /// <summary>
        /// The range stops at 10, which still fits the two-digit width, so 10 is written as 10 and
        /// 3 as 03.
        /// </summary>
        [NumberArgumentFormatter(7, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 10)]
        public int SirenVolume { get; protected set; }

        /// <summary>
        /// Up to 180 in three digits, so 90 is written as 090.
        /// </summary>
        [NumberArgumentFormatter(8, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 180)]
        public int SirenTime { get; protected set; }

        /// <summary>
        /// Range 0–7 but still two characters wide, so 7 goes out as 07.
        /// </summary>
        [NumberArgumentFormatter(9, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 7)]
        public int BeepVolume { get; protected set; }

        [EnumArgumentFormatter(10, 1, typeof(ReportFaultType), "{0:d1}")]
        public ReportFaultType FaultType { get; protected set; }

        /// <summary>
        /// Four digits with range 0–9999, so 30 is written as 0030.
        /// </summary>
        [NumberArgumentFormatter(11, 4, "{0:d4}")]
        [RangeIntegerValidator(0, 9999)]
        public int TimeOfDelay { get; protected set; }
    }
}
