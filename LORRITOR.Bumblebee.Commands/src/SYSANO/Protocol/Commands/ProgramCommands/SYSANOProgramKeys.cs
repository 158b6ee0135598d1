/*
 * Builds the P8 command that programs a key on a user keys device. It carries the action, the
 * device type, the device's two-digit id, a two-digit key number, the kind of device the key
 * activates and that device's two-digit id. Unlike most program commands here, the action is an
 * ActionType rather than a ProgramActionType.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramKeys : TordaNixCommand
    {
        // P8 1xAA 1xTT 2xNN 2xKK 1xDD 2xJJ
        protected internal SYSANOProgramKeys(string accessCode, ActionType action, UserKeysDeviceType userKeysDeviceType, int deviceId, int keyNumber, ActivateDeviceType activateDeviceType, int deviceToActivateId)
            : base(accessCode)
        {
            Action = action;
            UserKeysDeviceType = userKeysDeviceType;
            DeviceId = deviceId;
            KeyNumber = keyNumber;
            ActivateDeviceType = activateDeviceType;
            DeviceToActivateId = deviceToActivateId;
        }

        public override string CommandCode => "P8";

        [EnumArgumentFormatter(1, 1, typeof(ActionType), "{0:d1}")]
        public ActionType Action { get; protected set; }

        [EnumArgumentFormatter(2, 1, typeof(UserKeysDeviceType), "{0:d1}")]
        public UserKeysDeviceType UserKeysDeviceType { get; protected set; }

        [NumberArgumentFormatter(3, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int DeviceId { get; protected set; }

        /// <summary>
        /// Each id and the key number lie in 0–99 and are zero-padded to two digits, so key 3 on
        /// device 12 goes out as 12 then 03.
        /// </summary>
        [NumberArgumentFormatter(4, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int KeyNumber { get; protected set; }

        [EnumArgumentFormatter(5, 1, typeof(ActivateDeviceType), "{0:d1}")]
        public ActivateDeviceType ActivateDeviceType { get; protected set; }

        [NumberArgumentFormatter(6, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int DeviceToActivateId { get; protected set; }
    }
}
