/*
 * Status query under code "41" that has no arguments beyond the access code.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.StatusInformation
{
	[Serializable]
	public class TordaNixGetPanelStatus : TordaNixCommand
	{
		protected internal TordaNixGetPanelStatus(String accessCode) : base(accessCode)
		{
		}

		public override string CommandCode
		{
			get { return "41"; }
		}
	}
}
