/*
 * Command under code "VP" carrying a session id and a picture range. Each is a four-hex-digit
 * string at slots 1 to 3.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
	[Serializable]
	public class TordaNixPhotoVideoUserRequestByPictureId : TordaNixCommand
	{
		protected internal TordaNixPhotoVideoUserRequestByPictureId(String accessCode, string sessionId)
			: base(accessCode)
		{
			SessionId = sessionId;
			// Both ends are fixed to the same four-hex-digit value, which passes their regex. Only
			// a subclass can change them, through the protected setters.
			StartPicture = "FFFF";
			EndPicture = "FFFF";
		}

		/// <summary>
		/// The regex accepts hex digits in either case, but only exactly four of them.
		/// </summary>
		[StringArgumentFormatter(1, 4)]
		[RegexValidator("^[A-Fa-f0-9]{4}$")]
		public string SessionId { get; protected set; }

		[StringArgumentFormatter(2, 4)]
		[RegexValidator("^[A-Fa-f0-9]{4}$")]
		public string StartPicture { get; protected set; }

		[StringArgumentFormatter(3, 4)]
		[RegexValidator("^[A-Fa-f0-9]{4}$")]
		public string EndPicture { get; protected set; }

		public override string CommandCode
		{
			get { return "VP"; }
		}
	}
}
