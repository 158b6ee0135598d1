/*
 * Adds a user id to the inherited photo/video user request. The user id defaults to 0, must be 0
 * to 999, and is written at position 2 as three zero-padded digits.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.PhotoVideo
{
    [System.Serializable]
    public class EhcpPhotoVideoUserRequest : TordaNixPhotoVideoUserRequest
    {
        [NumberArgumentFormatter(Position = 2, Length = 3, Format = "{0:d3}", IsHex = false)]
        [RangeIntegerValidator(0, 999)]
        public int UserId { get; protected set; } 

        protected internal EhcpPhotoVideoUserRequest(string accessCode, int deviceId, int userId = 0)
            : base(accessCode, deviceId)
        {
            UserId = userId;
        }
    }
}
