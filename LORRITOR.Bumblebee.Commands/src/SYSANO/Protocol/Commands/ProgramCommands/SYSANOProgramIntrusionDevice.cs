/*
 * Builds the P1 program command for an intrusion device from eight fields: the action, the device
 * kind, its program type, its behaviour in full, part and perimeter arming, a three-digit id and a
 * 25-digit serial number. Every constructor argument is copied into a property whose attribute
 * fixes its position and width. The action and the four enum fields after the device kind use the
 * d1 format and are written as their numeric value. The device kind at position 2 uses a
 * string-based enum formatter instead.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramIntrusionDevice : TordaNixCommand
    {
        // P1 1xAA 2xaa 1xUU 1xBB 1xCC 1xDD 3xNN 25xNN
        protected internal SYSANOProgramIntrusionDevice(string accessCode, ProgramActionType action, IntrusionDeviceType intrusionDeviceType, ProgramIntrusionDeviceType programIntrusionDeviceType, ProgramFullArmType fullArmType, ProgramPartArmType partArmType, ProgramPerimeterArmType perimeterArmType, int deviceId, string serialNumber)
            : base(accessCode)
        {
            Action = action;
            IntrusionDeviceType = intrusionDeviceType;
            ProgramIntrusionDeviceType = programIntrusionDeviceType;
            FullArmType = fullArmType;
            PartArmType = partArmType;
            PerimeterArmType = perimeterArmType;
            DeviceId = deviceId;
            SerialNumber = serialNumber;
        }

        public override string CommandCode => "P1";

        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        /// <summary>
        /// Unlike its neighbours, this field gets no d1 format string. Its single character comes
        /// from how StringEnumArgumentFormatter handles IntrusionDeviceType, not from a numeric
        /// format.
        /// </summary>
        [StringEnumArgumentFormatter(2, 1, typeof(IntrusionDeviceType))]
        public IntrusionDeviceType IntrusionDeviceType { get; protected set; }

        [EnumArgumentFormatter(3, 1, typeof(ProgramIntrusionDeviceType), "{0:d1}")]
        public ProgramIntrusionDeviceType ProgramIntrusionDeviceType { get; protected set; }

        [EnumArgumentFormatter(4, 1, typeof(ProgramFullArmType), "{0:d1}")]
        public ProgramFullArmType FullArmType { get; protected set; }

        [EnumArgumentFormatter(5, 1, typeof(ProgramPartArmType), "{0:d1}")]
        public ProgramPartArmType PartArmType { get; protected set; }

        [EnumArgumentFormatter(6, 1, typeof(ProgramPerimeterArmType), "{0:d1}")]
        public ProgramPerimeterArmType PerimeterArmType { get; protected set; }

        /// <summary>
        /// Three digits with range 0–999, so 42 is sent as 042.
        /// </summary>
        [NumberArgumentFormatter(7, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int DeviceId { get; protected set; }

        [StringArgumentFormatter(8, 25)]
        [RegexValidator("^[0-9]{25}$")]
        public string SerialNumber { get; protected set; }
    }
}
