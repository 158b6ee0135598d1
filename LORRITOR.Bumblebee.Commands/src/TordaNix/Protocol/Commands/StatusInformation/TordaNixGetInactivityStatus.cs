/*
 * Status query under code "43" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.StatusInformation
{
	[Serializable]
	public class TordaNixGetInactivityStatus : TordaNixCommand
	{
		protected internal TordaNixGetInactivityStatus(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "43"; }
		}
	}
}
