/*
 * Command under code "E1". Its single argument is a PanelStatus enum value at slot 1, formatted
 * with width 1.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
	[Serializable]
	public class TordaNixChangeTransmissionProtocol : TordaNixCommand
	{
		protected internal TordaNixChangeTransmissionProtocol(String accessCode, PanelStatus status)
			: base(accessCode)
		{
			Status = status;
		}

		[EnumArgumentFormatter(1, 1, typeof (PanelStatus))]
		public PanelStatus Status { get; protected set; }

		public override string CommandCode
		{
			get { return "E1"; }
		}
	}
}
