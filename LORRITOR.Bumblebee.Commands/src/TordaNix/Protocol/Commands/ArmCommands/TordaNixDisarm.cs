/*
 * Disarm command with no arguments beyond the access code, identified by command code "14".
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.ArmCommands
{
	[Serializable]
	public class TordaNixDisarm : TordaNixCommand
	{
		protected internal TordaNixDisarm(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "14"; }
		}
	}
}
