/*
 * Abstract unbypass command under code "32". Its only argument is the DeviceId that each subclass
 * implements and formats.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration
{
	[Serializable]
	public abstract class TordaNixUnbypassZone : TordaNixCommand
	{
		protected internal TordaNixUnbypassZone(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "32"; }
		}

		public abstract int DeviceId { get; protected set; }
	}
}
