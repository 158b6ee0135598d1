/*
 * Command under code "V6" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.PhotoVideo
{
	[Serializable]
	public class TordaNixPhotoVideoGetRecentDetectors : TordaNixCommand
	{
		protected internal TordaNixPhotoVideoGetRecentDetectors(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "V6"; }
		}
	}
}
