/*
 * Builds the P2 command that registers a user device. It carries the action, the device type, the
 * owning two-digit user id, a three-digit device id, a 25-digit serial number and a tag reader
 * type, at positions 1 to 6. Enum fields are written as their numeric value in one digit, and the
 * numeric and string fields carry validators sized to their widths.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramUserDevices : TordaNixCommand
    {
        // P2 1xAA 1xTT 2xUU 3xNN 25xNN 1xGG
        protected internal SYSANOProgramUserDevices(string accessCode, ProgramActionType action, UserDeviceType deviceType, int userId, int deviceId, string serialNumber, TagReaderType tagReaderType)
            : base(accessCode)
        {
            Action = action;
            DeviceType = deviceType;
            UserId = userId;
            DeviceId = deviceId;
            SerialNumber = serialNumber;
            TagReaderType = tagReaderType;
        }

        public override string CommandCode => "P2";

        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        [EnumArgumentFormatter(2, 1, typeof(UserDeviceType), "{0:d1}")]
        public UserDeviceType DeviceType { get; protected set; }

        [NumberArgumentFormatter(3, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int UserId { get; protected set; }

        [NumberArgumentFormatter(4, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int DeviceId { get; protected set; }

        /// <summary>
        /// Exactly 25 digits. It is a string because such a value exceeds long, and any leading
        /// zeros are part of the value.
        /// </summary>
        [StringArgumentFormatter(5, 25)]
        [RegexValidator("^[0-9]{25}$")]
        public string SerialNumber { get; protected set; }

        [EnumArgumentFormatter(6, 1, typeof(TagReaderType), "{0:d1}")]
        public TagReaderType TagReaderType { get; protected set; }
    }
}
