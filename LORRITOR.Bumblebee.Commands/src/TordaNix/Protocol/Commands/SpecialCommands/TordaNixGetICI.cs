/*
 * Command under code "E3" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
	[Serializable]
	public class TordaNixGetICI : TordaNixCommand
	{
		protected internal TordaNixGetICI(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "E3"; }
		}
	}
}
