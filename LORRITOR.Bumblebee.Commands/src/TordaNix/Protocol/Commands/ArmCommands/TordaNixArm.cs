/*
 * Arm command with no arguments beyond the access code, identified by command code "11".
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.ArmCommands
{
	[Serializable]
	public class TordaNixArm : TordaNixCommand
	{
		protected internal TordaNixArm(String accessCode) : base(accessCode) { }
		public override string CommandCode { get { return "11"; } }
	}
}
