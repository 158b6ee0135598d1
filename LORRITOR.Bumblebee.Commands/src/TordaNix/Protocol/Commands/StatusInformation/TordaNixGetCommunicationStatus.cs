/*
 * Status query under code "42" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.StatusInformation
{
	[Serializable]
	public class TordaNixGetCommunicationStatus : TordaNixCommand
	{
		protected internal TordaNixGetCommunicationStatus(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "42"; }
		}
	}
}
