/*
 * Builds the P3 program command for a home automation device from six fields: an action, a device
 * type, a three-digit id, a 25-digit serial number, an action type for the device and a two-digit
 * pulse duration. The fields sit at positions 1 to 6 in the same order as the constructor
 * arguments.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOHomeAutomationDevicesInformation : TordaNixCommand
    {
        // P3 1xAA 1xTT 3xNN 25xNN..N 1xYY 2xNN
        protected internal SYSANOHomeAutomationDevicesInformation(string accessCode, ProgramActionType action, HomeDeviceType deviceType, int deviceId, string serialNumber, HomeDeviceActionType deviceActionType, int pulseDuration)
            : base(accessCode)
        {
            Action = action;
            DeviceType = deviceType;
            DeviceId = deviceId;
            SerialNumber = serialNumber;
            DeviceActionType = deviceActionType;
            PulseDuration = pulseDuration;
        }

        public override string CommandCode => "P3";

        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        [EnumArgumentFormatter(2, 1, typeof(HomeDeviceType), "{0:d1}")]
        public HomeDeviceType DeviceType { get; protected set; }

        [NumberArgumentFormatter(3, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int DeviceId { get; protected set; }

        /// <summary>
        /// Kept as a string because 25 digits exceed the range of long. The regex requires exactly
        /// 25 digits and nothing else, so leading zeros are kept and a 24-digit value fails.
        /// </summary>
        [StringArgumentFormatter(4, 25)]
        [RegexValidator("^[0-9]{25}$")]
        public string SerialNumber { get; protected set; }

        [EnumArgumentFormatter(5, 1, typeof(HomeDeviceActionType), "{0:d1}")]
        public HomeDeviceActionType DeviceActionType { get; protected set; }

        /// <summary>
        /// Range 0–99 in two digits, so 5 is written as 05.
        /// </summary>
        [NumberArgumentFormatter(6, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int PulseDuration { get; protected set; }
    }
}
