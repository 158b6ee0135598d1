/*
 * Base for photo/video commands that need only a device id. It stores the id as a three-digit
 * field at position 1, range 0–999, and leaves the command code to subclasses such as the V3 and
 * V4 commands.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public abstract class TordaNixBasicPhotoVideoCommand : TordaNixCommand
    {
        // 3xNN
        protected internal TordaNixBasicPhotoVideoCommand(string accessCode, int deviceId)
            : base(accessCode)
        {
            DeviceId = deviceId;
        }

        [NumberArgumentFormatter(1, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int DeviceId { get; protected set; }
    }
}
