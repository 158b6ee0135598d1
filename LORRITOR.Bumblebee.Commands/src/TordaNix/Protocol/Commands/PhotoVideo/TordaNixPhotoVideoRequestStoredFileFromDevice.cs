/*
 * Base for the command with code 25, which requests a stored photo/video file. It formats
 * LastVideoIndex at position 2 but declares DeviceId abstract with no attributes. A subclass must
 * therefore give the position-1 device id its own width and range, as the two-digit version in
 * this family does.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public abstract class TordaNixPhotoVideoRequestStoredFileFromDevice : TordaNixCommand
    {
        // 2xNN 2xNN
        protected internal TordaNixPhotoVideoRequestStoredFileFromDevice(string accessCode, int lastVideoIndex)
            : base(accessCode)
        {
            LastVideoIndex = lastVideoIndex;
        }

        public override string CommandCode => "25";

        public abstract int DeviceId { get; protected set; }

        /// <summary>
        /// Range 0–22 in two digits, so 5 goes out as 05.
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 22)]
        public int LastVideoIndex { get; protected set; }
    }
}
