/*
 * Command under code "E2" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
	[Serializable]
	public class TordaNixGetICOCode : TordaNixCommand
	{
		protected internal TordaNixGetICOCode(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "E2"; }
		}
	}
}
