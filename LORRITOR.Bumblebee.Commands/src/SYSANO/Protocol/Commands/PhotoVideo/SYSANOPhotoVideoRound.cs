/*
 * A photo/video command with code V4 that reuses the base's three-digit DeviceId field, range
 * 0–999, so device 5 goes out as 005.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public class SYSANOPhotoVideoRound : TordaNixBasicPhotoVideoCommand
    {
        // V4 3xNN
        protected internal SYSANOPhotoVideoRound(string accessCode, int deviceId) : base(accessCode, deviceId)
        {
        }

        public override string CommandCode => "V4";
    }
}
