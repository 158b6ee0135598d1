/*
 * Command under code "34" that sets a call button's type and LED state. Both values are enums,
 * formatted at slots 1 and 2 with width 1.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration
{
	[Serializable]
	public class TordaNixChangeCallButtonStatus : TordaNixCommand
	{
		protected internal TordaNixChangeCallButtonStatus(String accessCode, CallButtonType buttonType, CallButtonLEDStatus ledStatus)  : base(accessCode)
		{
			ButtonType = buttonType;
			LEDStatus = ledStatus;
		}

		/// <summary>
		/// Formatted through the CallButtonType enum rather than a range validator, so the valid
		/// values come from that enum.
		/// </summary>
		[EnumArgumentFormatter(1, 1, typeof (CallButtonType))]
		public CallButtonType ButtonType { get; protected set; }

		[EnumArgumentFormatter(2, 1, typeof (CallButtonLEDStatus))]
		public CallButtonLEDStatus LEDStatus { get; protected set; }

		public override string CommandCode
		{
			get { return "34"; }
		}
	}
}
