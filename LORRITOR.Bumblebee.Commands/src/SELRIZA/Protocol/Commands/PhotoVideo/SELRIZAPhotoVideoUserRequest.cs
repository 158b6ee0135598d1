/*
 * Extends the TordaNix photo/video user request with a user id. The base handles the access code
 * and device id, and the user id defaults to 0 when it is omitted.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.PhotoVideo
{
    [Serializable]
    public class SELRIZAPhotoVideoUserRequest : TordaNixPhotoVideoUserRequest
    {
        /// <summary>
        /// With the default of 0, the user id is sent as 000, and 25 is sent as 025. The validator
        /// bounds it to 0–999.
        /// </summary>
        [NumberArgumentFormatter(2, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public int UserId { get; protected set; }

        protected internal SELRIZAPhotoVideoUserRequest(string accessCode, int deviceId, int userId = 0) : base(accessCode, deviceId)
        {
            UserId = userId;
        }
    }
}
