/*
 * Command under code "V2". It passes its device number to the photo-video base class, which holds
 * it, so this class adds only the code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
	[Serializable]
	public class TordaNixPhotoVideoRequestCPA : TordaNixBasicPhotoVideoCommand
	{
		protected internal TordaNixPhotoVideoRequestCPA(String accessCode, int deviceId) : base(accessCode, deviceId)
		{
		}

		public override string CommandCode
		{
			get { return "V2"; }
		}
	}
}
