/*
 * Requests a stored photo or video file. The inherited constructor sets LastVideoIndex and the
 * command code 25, and this class fills the base's abstract DeviceId slot as a two-digit field at
 * position 1.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public class SYSANOPhotoVideoRequestStoredFileFromDevice : TordaNixPhotoVideoRequestStoredFileFromDevice
    {
        // 2xNN 2xNN
        protected internal SYSANOPhotoVideoRequestStoredFileFromDevice(string accessCode, int deviceId, int lastVideoIndex)
            : base(accessCode, lastVideoIndex)
        {
            DeviceId = deviceId;
        }

        /// <summary>
        /// Sealed, so the two-digit, 0–99 layout cannot be overridden again further down; device 7
        /// is written as 07.
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public sealed override int DeviceId { get; protected set; }
    }
}
