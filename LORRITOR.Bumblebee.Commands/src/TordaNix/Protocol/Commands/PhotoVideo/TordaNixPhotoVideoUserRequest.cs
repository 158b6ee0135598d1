/*
 * Sets the command code V3 for a photo/video user request. The three-digit device id comes from
 * TordaNixBasicPhotoVideoCommand.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public abstract class TordaNixPhotoVideoUserRequest : TordaNixBasicPhotoVideoCommand
    {
        // V3 3xNN
        protected internal TordaNixPhotoVideoUserRequest(string accessCode, int deviceId) : base(accessCode, deviceId)
        {
        }

        public override string CommandCode => "V3";
    }
}
