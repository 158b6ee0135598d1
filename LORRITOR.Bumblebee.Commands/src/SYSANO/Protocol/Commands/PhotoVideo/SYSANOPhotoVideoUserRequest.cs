/*
 * Adds nothing to the V3 user request; both the command code and the three-digit device id field
 * come from the base classes.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public class SYSANOPhotoVideoUserRequest : TordaNixPhotoVideoUserRequest
    {
        // V3 3xNN
        protected internal SYSANOPhotoVideoUserRequest(string accessCode, int deviceId) : base(accessCode, deviceId)
        {
        }
    }
}
