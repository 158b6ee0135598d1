/*
 * Command under code "E4" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
	[Serializable]
	public class TordaNixResetSystem : TordaNixCommand
	{
		protected internal TordaNixResetSystem(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "E4"; }
		}
	}
}
