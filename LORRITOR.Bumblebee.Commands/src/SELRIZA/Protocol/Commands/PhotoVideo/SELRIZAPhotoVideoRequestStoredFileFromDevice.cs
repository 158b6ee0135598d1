/*
 * Builds the SELRIZA request for a stored photo or video file. The base command takes the access
 * code and the last video index, and this type adds a three-digit device id.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public class SELRIZAPhotoVideoRequestStoredFileFromDevice : TordaNixPhotoVideoRequestStoredFileFromDevice
    {
        /// <summary>
        /// The d3 format renders device 3 as 003. The validator bounds the id to 0–999 so that it
        /// fits three digits.
        /// </summary>
        [NumberArgumentFormatter(1, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAPhotoVideoRequestStoredFileFromDevice(string accessCode, int deviceId, int lastVideoIndex) : base(accessCode, lastVideoIndex)
        {
            DeviceId = deviceId;
        }
    }
}
