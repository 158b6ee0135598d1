/*
 * Perimeter arm command with no arguments beyond the access code, identified by command code "13".
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.ArmCommands
{
	[Serializable]
	public class TordaNixPerimeterArm : TordaNixCommand
	{
		protected internal TordaNixPerimeterArm(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "13"; }
		}
	}
}
